/*
 * Reads what a property grid would show, going through TypeDescriptor as the grid does. The
 * expandable converter of FiberInfo lists its properties by their order numbers, with looked-up
 * display name, description and category. FiberChannel carries looked-up display name and
 * description attributes, and a key with no text is shown as the key itself. Enum converters map
 * values to display texts and back, and leave some members out of the offered values. A collection
 * property expands to one row per element. Each test builds its own objects, so the tests share no
 * state.
 */
using System.ComponentModel;
using System.Linq;
using SELDAVIK.DeviceComponents;
using Xunit;

namespace SELDAVIK.DeviceComponents.Tests
{
    /// <summary>
    /// What a PropertyGrid shows, read through TypeDescriptor as the grid reads it.
    /// </summary>
    public class PropertyGridTests
    {
        [Fact]
        public void ExpandableObject_ListsPropertiesByOrder_WithLocalizedTexts()
        {
            var info = new FiberInfo();
            TypeConverter converter = TypeDescriptor.GetConverter(info);

            PropertyDescriptor[] properties = converter.GetProperties(info).Cast<PropertyDescriptor>().ToArray();

            // Declared Type(1), HardwareRevision(7), FPGAVersion(6), FPGADate(6).
            Assert.True(converter.GetPropertiesSupported());
            // FPGAVersion and FPGADate both carry order 6 and keep their declared order between
            // them, and both come before HardwareRevision's 7, although HardwareRevision is
            // declared first.
            Assert.Equal(new[] { "Type", "FPGAVersion", "FPGADate", "HardwareRevision" }, properties.Select(p => p.Name));
            // Index 1 is FPGAVersion by the order checked just above, so this and the next two
            // asserts read the texts looked up for that one property.
            Assert.Equal("FPGA version", properties[1].DisplayName);
            Assert.Equal("The FPGA version of the fiber info.", properties[1].Description);
            Assert.Equal("Fiber info", properties[1].Category);
        }

        [Fact]
        public void LocalizedAttributes_OnClass_AndUnknownKeyShownAsIs()
        {
            AttributeCollection classAttributes = TypeDescriptor.GetAttributes(typeof(FiberChannel));

            Assert.Equal("Fiber channel", ((DisplayNameAttribute)classAttributes[typeof(DisplayNameAttribute)]).DisplayName);
            Assert.Equal("Fiber channel settings.", ((DescriptionAttribute)classAttributes[typeof(DescriptionAttribute)]).Description);
            // An unknown key comes back as the key itself, so a missing text shows up in the grid
            // instead of leaving the row blank.
            Assert.Equal("No.Such.Key", new LocalizedDisplayNameAttribute("No.Such.Key").DisplayName);
        }

        [Fact]
        public void EnumProperty_ShowsLocalizedNames_AndHidesNonBrowsableMembers()
        {
            // The converter is taken from the property descriptor rather than from the enum type,
            // so it is the converter the grid would actually use for the ActiveType row.
            PropertyDescriptor activeType = TypeDescriptor.GetProperties(typeof(AnalogOutOnError))["ActiveType"];
            TypeConverter modeConverter = activeType.Converter;
            TypeConverter speedConverter = TypeDescriptor.GetConverter(typeof(eSampleRateSpeedModes));

            Assert.Equal("Fixed value", modeConverter.ConvertToString(eAnalogOutOnErrorMode.FixValue));
            // The conversion also runs backwards: "Hold last value" is the display text of Freeze,
            // not its member name, and it still parses to Freeze.
            Assert.Equal(eAnalogOutOnErrorMode.Freeze, modeConverter.ConvertFromString("Hold last value"));
            Assert.Equal("AND", TypeDescriptor.GetConverter(typeof(eLogicTypes)).ConvertToString(eLogicTypes.AND));
            // The grid offers only High and Low, in that order, so any other member of the enum is
            // left out of the drop-down list.
            Assert.Equal(new object[] { eSampleRateSpeedModes.High, eSampleRateSpeedModes.Low },
                speedConverter.GetStandardValues().Cast<object>());
        }

        [Fact]
        public void CollectionProperty_ShowsOneRowPerElement()
        {
            var connector = new FiberConnector { FiberChannels = new[] { new FiberChannel(), new FiberChannel() } };
            PropertyDescriptor channels = TypeDescriptor.GetProperties(connector)["FiberChannels"];

            // The array itself is passed as the value, as the grid does when it expands the
            // collection row.
            PropertyDescriptorCollection rows = channels.Converter.GetProperties(connector.FiberChannels);

            // Rows are named by index in brackets, so two channels give "[0]" and "[1]".
            Assert.Equal(new[] { "[0]", "[1]" }, rows.Cast<PropertyDescriptor>().Select(p => p.DisplayName));
            // Assert.Same proves that the row hands out the array element itself, not a copy, so
            // an edit made in the grid reaches the channel.
            Assert.Same(connector.FiberChannels[1], rows[1].GetValue(connector.FiberChannels));
        }
    }
}
