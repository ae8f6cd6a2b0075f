/*
 * Covers the license check of the Utils facade. InitializeApi returns false both with a written
 * license file and with none, but the device environment still starts. After that, every gated
 * call throws InvalidOperationException with one fixed message. Calls outside the check, such as
 * setting a filter on a signal and converting a problem list, still work on their inputs without a
 * license.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Xunit;

namespace Seldavik.Api.LabVIEW.Tests
{
  public class LicenseTests
  {
    /// <summary>
    /// A minimal analog input signal with a fixed ID, enough to exercise SetFilter without any
    /// device.
    /// </summary>
    private class Bridge : AnalogInSignal
    {
      public override string GetUniqueID()
      {
        return "bridge";
      }
    }

    [Fact]
    public void InitializeApiRefusesWithAndWithoutALicenseFileAndStartsTheEnvironment()
    {
      // A GUID-based file name keeps the temporary license file from clashing with other files in
      // the temp folder.
      var licenseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".license");
      File.WriteAllText(licenseFile, "<License><Product>Seldavik.Api</Product><Expires>2099-12-31</Expires></License>");

      Assert.False(Utils.InitializeApi(licenseFile, true));
      Assert.False(Utils.InitializeApi(null, true));
      // After both refusals, no license info is kept.
      Assert.Null(Utils.GetLicenseInfo());
      // Even so, the environment is started and has the streaming family loaded.
      Assert.Contains("GenericStreaming", DaqEnvironment.GetInstance().FamilyNames);
    }

    [Fact]
    public void EveryGatedCallRefusesWithTheLicenseError()
    {
      // The test brings the unlicensed state about itself, so it does not depend on which test ran
      // before it.
      Utils.InitializeApi(null, true);
      var devices = new List<Device>();
      var signals = new List<Signal>();
      // Every call gets empty or null arguments, yet each must fail with the license message
      // rather than an argument error.
      var calls = new List<Action>
      {
        () => Utils.Scan(new List<string> { "GenericStreaming" }),
        () => Utils.GetSignalsOfDevice(null, false),
        () => Utils.GetFilteredSignals(devices, signals, SignalType.All, false, false, false),
        () => Utils.GetSingleMeasurementValues(devices, signals),
        () => Utils.ActivateSignals(devices, signals, true),
        () => Utils.ExecuteZeroing(devices, signals),
        () => Utils.GetStringListFromArray(new[] { "a" }),
        () => Utils.GetDeviceListFromArray(new Device[0]),
        () => Utils.GetConnectorListFromArray(new Connector[0]),
        () => Utils.GetChannelListFromArray(new Channel[0]),
        () => Utils.GetSignalListFromArray(new Signal[0]),
        () => Utils.GetProblemListFromArray(new Problem[0]),
      };
      foreach (var call in calls)
      {
        // Both the exception type and its exact message are checked for every call.
        Assert.Equal("License not (longer) valid!", Assert.Throws<InvalidOperationException>(call).Message);
      }
    }

    [Fact]
    public void UngatedCallsWorkOnTheirInputs()
    {
      var signal = new Bridge { SelectedFilter = new NoFilter() };
      // The Bessel filter at 10 replaces the NoFilter the signal started with.
      Utils.SetFilter(signal, FilterType.BesselFilter, 10m);
      Assert.IsType<BesselFilter>(signal.SelectedFilter);
      Assert.Equal(10m, signal.SelectedFilter.Frequency);
      // PresentFilter changes only the frequency of the selected filter, here to 20.
      Utils.SetFilter(signal, FilterType.PresentFilter, 20m);
      Assert.Equal(20m, signal.SelectedFilter.Frequency);
      // AutoFilter sets UseAutoFilter. The frequency passed with it is 0.
      Utils.SetFilter(signal, FilterType.AutoFilter, 0m);
      Assert.True(signal.UseAutoFilter);
      // NoFilter clears UseAutoFilter again and selects a NoFilter.
      Utils.SetFilter(signal, FilterType.NoFilter, 0m);
      Assert.False(signal.UseAutoFilter);
      Assert.IsType<NoFilter>(signal.SelectedFilter);

      var problems = new List<Problem> { new ValueNotAssignedWarning(null, SettingType.Device) };
      // The returned array must hold the same problems in the same order as the list.
      Assert.Equal(problems, Utils.GetProblemArrayFromList(problems));
    }
  }
}
