/*
 * Builds a sensor description for the currently selected connector from the device's replies, as
 * one part of the communication manager. GetAnalogInSensorOfSelectedConnector sends a sensor
 * adaptation query and splits the comma-separated reply into an adaptation code and an additional
 * function code. For some additional function codes it also fetches an extra parameter list. The
 * additional function code picks the sensor type through MgcSensorMapper, and SensorFactory
 * creates that sensor. Device settings and mapper lookups then fill in its properties, and each
 * branch finishes by setting the scaling's engineering ranges, mostly by converting the mapper's
 * electrical limits through the scaling itself.
 */
namespace Seldavik.Api.Mgc.Core {

	using System;
	using Seldavik.Api.SensorDB.Enums;
	using Seldavik.Api.Mgc.Enums;
	using Seldavik.Api.Utils;
	using Seldavik.Api.SensorDB.Entities.Scalings;
	using Seldavik.Api.SensorDB;
	using Seldavik.Api.SensorDB.Entities.Sensors;
	using System.Collections.Generic;

	internal partial class CommunicationManager : IDisposable {

		/// <summary>
		/// The amplifier type only affects the voltage point division, the bridge carrier frequency
		/// and the electrical limits for bridge and counter sensors. Every other mapper call gets
		/// AmplifierType.Unknown. The Get...OfSelectedConnector calls act on whichever connector
		/// the manager has selected at the time, so each one queries the same connector as the
		/// adaptation query.
		/// </summary>
		internal SensorDB.Entities.Sensor GetAnalogInSensorOfSelectedConnector(AmplifierType amplifierType) {
			SensorDB.Entities.Sensor sensor = null;
			try {
				string[] sensorAdaptationParameterList = { };
				int sensorAdaptationCode = 0;
				int sensorAdditionalFunctionCode = 0;
				// Stays empty unless the additional function code is one of the codes in the
				// switch below. The frequency and counter branches index into it.
				List<double> sensorAdditionalFunctionParameterList = new List<double>();

				// get sensor additional function code (SAD) --> current, voltage, potentiometer sensors
				sensorAdaptationParameterList = this.SendMessage(SENSOR_ADAPTATION_QUERY).Split(new char[] { ',' });
				// Example: a reply of "12,520" splits into ["12","520"], giving adaptation code 12
				// and additional function code 520. A reply of "12" leaves the additional function
				// code at its default of 0. int.Parse throws FormatException on a non-numeric
				// field such as an empty string, and the catch below rethrows it.
				if (sensorAdaptationParameterList.Length > 1)
					sensorAdditionalFunctionCode = int.Parse(sensorAdaptationParameterList[1]);

				if (sensorAdaptationParameterList.Length > 0)
					sensorAdaptationCode = int.Parse(sensorAdaptationParameterList[0]);

				// Only these additional function codes trigger the extra query. Every other code,
				// including the default of 0, leaves the parameter list empty.
				switch (sensorAdditionalFunctionCode) {
					case 520:
					case 521:
					case 525:
					case 527:
					case 530:
					case 531:
					case 532:
					case 537:
					case 538:
						// Called with arguments 7 and 0.0. The frequency and counter branches
						// later read entries 0 to 3 of the result.
						sensorAdditionalFunctionParameterList = this.GetParameterList(SENSOR_ADDITIONAL_FUNCTION_QUERY, 7, 0.0);
						break;

					default:
						break;
				}

				// A reply with a single field skips this whole block, and the method returns null.
				// The two-point scaling and its engineering unit are fetched once here and are the
				// starting scaling for most branches.
				if (sensorAdaptationParameterList.Length > 1) {
					SensorType currentSensorType = Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetSensorTypeFromSAD(sensorAdditionalFunctionCode);
					decimal maxElectricalOfSensor;
					decimal minElectricalOfSensor;
					SensorDB.Entities.Scalings.TwoPointScaling scaling = this.GetTwoPointScalingOfSelectedConnector();

					// The unit is set before the branch runs so that the thermocouple, PT and gage
					// factor paths can copy it onto their own scalings.
					scaling.EngineeringUnit = this.GetEngineeringUnitOfSelectedConnector();

					switch (currentSensorType) {
						case SensorType.Voltage:
							VoltageSensor voltageSensor = (VoltageSensor)SensorFactory.CreateSensor(SensorType.Voltage);
							voltageSensor.ActiveSupplyType = ActiveSupplyType.Off;
							voltageSensor.ActiveSupplyValue = 0.0M;
							voltageSensor.Scaling = scaling;
							// When the additional function code is 425 and the amplifier is not
							// ML801, both electrical points are divided by 1000. For example,
							// points 2000 and 10000 become 2 and 10. This runs before the hardware
							// range conversion further down in this branch.
							if (sensorAdditionalFunctionCode == 425 && amplifierType != AmplifierType.ML801) {
								scaling.ElectricalP1 = scaling.ElectricalP1 / 1000;
								scaling.ElectricalP2 = scaling.ElectricalP2 / 1000;
							}
							voltageSensor.CurrentType = CurrentType.Off;
							voltageSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();

							// The mapper fills in the electrical minimum and maximum for the code,
							// and the scaling converts each one to engineering units to form the
							// hardware range. The usable minimum is pinned to the hardware
							// minimum, while the maximum comes from the connector. The as-cast
							// needs the scaling to implement IScalingCalculation, otherwise the
							// call is made on null and throws NullReferenceException.
							Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							voltageSensor.Scaling.MaxHardwareEngineeringRange = (voltageSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							voltageSensor.Scaling.MinHardwareEngineeringRange = (voltageSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							voltageSensor.Scaling.MinEngineeringRange = voltageSensor.Scaling.MinHardwareEngineeringRange;
							sensor = voltageSensor;
							break;

						case SensorType.Current:
							CurrentSensor currentSensor = (CurrentSensor)SensorFactory.CreateSensor(SensorType.Current);

							currentSensor.ActiveSupplyType = ActiveSupplyType.Off;
							currentSensor.ActiveSupplyValue = 0.0M;
							currentSensor.Scaling = scaling;

							// Same range pattern as the voltage branch, but without the electrical
							// point division.
							currentSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							currentSensor.Scaling.MaxHardwareEngineeringRange = (currentSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							currentSensor.Scaling.MinHardwareEngineeringRange = (currentSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							currentSensor.Scaling.MinEngineeringRange = currentSensor.Scaling.MinHardwareEngineeringRange;
							currentSensor.CurrentType = CurrentType.Off;
							sensor = currentSensor;
							break;

						case SensorType.Bridge:
							BridgeSensor bridgeSensor = (BridgeSensor)SensorFactory.CreateSensor(SensorType.Bridge);

							bridgeSensor.BridgeType = Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetBridgeType(sensorAdditionalFunctionCode);
							bridgeSensor.Wiring = Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetBridgeSensorWiring(sensorAdaptationCode, sensorAdditionalFunctionCode);
							bridgeSensor.CarrierFrequencyValue = Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetCarrierFrequency(amplifierType);
							// A zero carrier frequency from the mapper marks the carrier as
							// disabled. Any other value is marked as specified.
							if (bridgeSensor.CarrierFrequencyValue == System.Decimal.Zero) {
								bridgeSensor.CarrierFrequencyType = CarrierFrequencyType.Disabled;
							}
							else {
								bridgeSensor.CarrierFrequencyType = CarrierFrequencyType.Specified;
							}
							bridgeSensor.IsInductive = Seldavik.Api.Mgc.Utils.MgcSensorMapper.IsInductive(sensorAdditionalFunctionCode);
							bridgeSensor.Impedance = Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetImpedance(sensorAdditionalFunctionCode);
							// The adaptation code is read as an ExcitationAmplitude value, and its
							// additional value becomes the excitation voltage. Minimum and maximum
							// are pinned to that same value, so the sensor allows exactly one
							// excitation voltage.
							bridgeSensor.PreferredExcitationVoltage = (decimal)EnumConverter<ExcitationAmplitude>.ToAdditionalValueFromValue(sensorAdaptationCode);
							bridgeSensor.MinExcitationVoltage = bridgeSensor.PreferredExcitationVoltage;
							bridgeSensor.MaxExcitationVoltage = bridgeSensor.PreferredExcitationVoltage;

							GageFactorScaling gageFactorScaling = this.GetGageFactorScalingOfSelectedConnector();
							// A nonzero gage factor selects the gage factor scaling, and the
							// engineering unit is copied onto it. A zero gage factor falls back to
							// the two-point scaling.
							if (gageFactorScaling.GageFactor != System.Decimal.Zero) {
								bridgeSensor.Scaling = gageFactorScaling;
								bridgeSensor.Scaling.EngineeringUnit = scaling.EngineeringUnit;
							}
							else {
								bridgeSensor.Scaling = scaling;
							}
							bridgeSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							// Unlike most branches, this call gets the real amplifier type and the
							// bridge sensor itself. By then its type, wiring, carrier frequency,
							// impedance and excitation are already set. The ranges are converted
							// through whichever scaling was chosen above.
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, amplifierType, bridgeSensor, ConnectionBoardType.Unknown);
							bridgeSensor.Scaling.MaxHardwareEngineeringRange = (bridgeSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							bridgeSensor.Scaling.MinHardwareEngineeringRange = (bridgeSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							bridgeSensor.Scaling.MinEngineeringRange = bridgeSensor.Scaling.MinHardwareEngineeringRange;
							sensor = bridgeSensor;
							break;

						case SensorType.ActiveFrequency:
							FrequencySensor frequencySensor = (FrequencySensor)SensorFactory.CreateSensor(SensorType.ActiveFrequency);

							frequencySensor.ActiveSupplyValue = 0;
							frequencySensor.DigitalInputType = DigitalInputType.ActivePulse;
							// These reads need the additional function code to have been one of
							// the codes in the earlier switch; otherwise the list is empty and
							// indexing throws ArgumentOutOfRangeException, which the catch
							// rethrows. An entry 0 of exactly 0 turns the glitch filter off, and
							// any other value sets it to 1600000.
							frequencySensor.GlitchFilter = sensorAdditionalFunctionParameterList[0] == 0.0d ? 0 : 1600000;
							// Inductive only when the adaptation code is exactly 24.
							frequencySensor.IsInductive = sensorAdaptationCode == 24;
							frequencySensor.IsTerminationEnabled = false;
							frequencySensor.Polarity = PolarityType.Normal;
							// Entry 1 equal to 1 enables quad frequency, and entry 2 equal to 1
							// makes signal 2 phase-shifted. Any other value gives disabled and
							// unconnected.
							frequencySensor.IsQuadFrequencyEnabled = sensorAdditionalFunctionParameterList[1] == 1;
							frequencySensor.Signal2Type = sensorAdditionalFunctionParameterList[2] == 1 ? Signal2Type.PhaseShifted : Signal2Type.Unconnected;
							frequencySensor.Scaling = scaling;
							frequencySensor.ActiveSupplyType = ActiveSupplyType.Off;

							frequencySensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							frequencySensor.Scaling.MaxHardwareEngineeringRange = (frequencySensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							frequencySensor.Scaling.MinHardwareEngineeringRange = (frequencySensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							frequencySensor.Scaling.MinEngineeringRange = frequencySensor.Scaling.MinHardwareEngineeringRange;
							sensor = frequencySensor;
							break;

						case SensorType.Counter:
							CounterSensor counterSensor = (CounterSensor)SensorFactory.CreateSensor(SensorType.Counter);

							counterSensor.DigitalInputType = DigitalInputType.ActivePulse;
							counterSensor.GlitchFilter = sensorAdditionalFunctionParameterList[0] == 0.0d ? 0 : 1600000;
							counterSensor.IsInductive = sensorAdaptationCode == 24;
							counterSensor.IsTerminationEnabled = false;
							counterSensor.Polarity = PolarityType.Normal;
							counterSensor.IsQuadFrequencyEnabled = sensorAdditionalFunctionParameterList[1] == 1;
							// Entry 3 is read here as well, so the parameter list needs at least
							// four entries in this branch.
							counterSensor.UseReferencePulse = sensorAdditionalFunctionParameterList[3] == 1;
							counterSensor.Signal2Type = sensorAdditionalFunctionParameterList[2] == 1 ? Signal2Type.PhaseShifted : Signal2Type.Unconnected;
							counterSensor.PulsesPerRound = 0;
							counterSensor.ReferencePulseDivisor = 1;
							counterSensor.Scaling = scaling;

							counterSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							// Passes the real amplifier type, but no sensor, to the electrical
							// limit lookup.
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, amplifierType, null, ConnectionBoardType.Unknown);
							counterSensor.Scaling.MaxHardwareEngineeringRange = (counterSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							counterSensor.Scaling.MinHardwareEngineeringRange = (counterSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							counterSensor.Scaling.MinEngineeringRange = counterSensor.Scaling.MinHardwareEngineeringRange;
							counterSensor.ActiveSupplyType = ActiveSupplyType.Off;
							counterSensor.ActiveSupplyValue = 0;
							sensor = counterSensor;
							break;

						case SensorType.ThermoCouple:
							ThermoCoupleSensor thermoCoupleSensor = (ThermoCoupleSensor)SensorFactory.CreateSensor(SensorType.ThermoCouple);

							// Keeps the factory-made scaling and copies only the engineering unit
							// onto it. The hardware range comes from the sensor's own methods,
							// which are called after ThermoCoupleType is set.
							thermoCoupleSensor.ThermoCoupleType = Mgc.Utils.MgcSensorMapper.GetThermoCoupleType(sensorAdditionalFunctionCode);
							thermoCoupleSensor.Scaling.EngineeringUnit = scaling.EngineeringUnit;
							thermoCoupleSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();

							thermoCoupleSensor.Scaling.MaxHardwareEngineeringRange = thermoCoupleSensor.GetMaxEngineering();
							thermoCoupleSensor.Scaling.MinHardwareEngineeringRange = thermoCoupleSensor.GetMinEngineering();
							thermoCoupleSensor.Scaling.MinEngineeringRange = thermoCoupleSensor.Scaling.MinHardwareEngineeringRange;
							sensor = thermoCoupleSensor;
							break;

						case SensorType.Potentiometer:
							PotentiometerSensor potentiometerSensor = (PotentiometerSensor)SensorFactory.CreateSensor(SensorType.Potentiometer);

							// The excitation voltage comes from the adaptation code in the same
							// way as in the bridge branch, but only the preferred value is set.
							// Nominal resistance is fixed at 1000.
							potentiometerSensor.PreferredExcitationVoltage = (decimal)EnumConverter<ExcitationAmplitude>.ToAdditionalValueFromValue(sensorAdaptationCode);
							potentiometerSensor.Scaling = scaling;
							potentiometerSensor.Wiring = PotentiometerSensorWiring.Off;
							potentiometerSensor.NominalResistance = 1000;

							potentiometerSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							potentiometerSensor.Scaling.MaxHardwareEngineeringRange = (potentiometerSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							potentiometerSensor.Scaling.MinHardwareEngineeringRange = (potentiometerSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							potentiometerSensor.Scaling.MinEngineeringRange = potentiometerSensor.Scaling.MinHardwareEngineeringRange;
							sensor = potentiometerSensor;
							break;

						case SensorType.PT:
							PtSensor ptSensor = (PtSensor)SensorFactory.CreateSensor(SensorType.PT);
							// The nominal resistance is the mapper impedance cast to int, which
							// truncates any fractional part toward zero; for example, 100.7
							// becomes 100. It is set before the PT range methods below are called.
							ptSensor.NominalResistance = (int)Mgc.Utils.MgcSensorMapper.GetImpedance(sensorAdditionalFunctionCode);

							ptSensor.Wiring = Mgc.Utils.MgcSensorMapper.GetPtSensorWiring(sensorAdaptationCode);
							ptSensor.Scaling.EngineeringUnit = scaling.EngineeringUnit;
							ptSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							ptSensor.Scaling.MaxHardwareEngineeringRange = ptSensor.GetMaxEngineeringOfPt();
							ptSensor.Scaling.MinHardwareEngineeringRange = ptSensor.GetMinEngineeringOfPt();
							ptSensor.Scaling.MinEngineeringRange = ptSensor.Scaling.MinHardwareEngineeringRange;

							sensor = ptSensor;
							break;

						case SensorType.Resistance:
							ResistanceSensor resistanceSensor = (ResistanceSensor)SensorFactory.CreateSensor(SensorType.Resistance);

							// Wiring is derived from the adaptation code alone, and the ranges
							// follow the shared pattern through the two-point scaling.
							resistanceSensor.Wiring = Mgc.Utils.MgcSensorMapper.GetResistanceSensorWiring(sensorAdaptationCode);
							resistanceSensor.Scaling = scaling;
							resistanceSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							resistanceSensor.Scaling.MaxHardwareEngineeringRange = (resistanceSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							resistanceSensor.Scaling.MinHardwareEngineeringRange = (resistanceSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							resistanceSensor.Scaling.MinEngineeringRange = resistanceSensor.Scaling.MinHardwareEngineeringRange;
							sensor = resistanceSensor;
							break;

						case SensorType.LVDT:
							LvdtSensor lvdtSensor = (LvdtSensor)SensorFactory.CreateSensor(SensorType.LVDT);

							lvdtSensor.Scaling = scaling;
							lvdtSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							lvdtSensor.Scaling.MaxHardwareEngineeringRange = (lvdtSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							lvdtSensor.Scaling.MinHardwareEngineeringRange = (lvdtSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							lvdtSensor.Scaling.MinEngineeringRange = lvdtSensor.Scaling.MinHardwareEngineeringRange;
							sensor = lvdtSensor;
							break;

						case SensorType.IEPE:
							IepeSensor iepeSensor = (IepeSensor)SensorFactory.CreateSensor(SensorType.IEPE);

							iepeSensor.Scaling = scaling;
							iepeSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							iepeSensor.Scaling.MaxHardwareEngineeringRange = (iepeSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							iepeSensor.Scaling.MinHardwareEngineeringRange = (iepeSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							iepeSensor.Scaling.MinEngineeringRange = iepeSensor.Scaling.MinHardwareEngineeringRange;
							sensor = iepeSensor;
							break;

						case SensorType.PassivePiezo:
							PiezoPassiveSensor piezoPassiveSensor = (PiezoPassiveSensor)SensorFactory.CreateSensor(SensorType.PassivePiezo);
							// Adaptation codes 31, 32 and 33 select Off, Moderate1 and Fast. Any
							// other code falls back to Moderate1, the same as 32.
							switch (sensorAdaptationCode) {
								case 31:
									piezoPassiveSensor.DischargeTimeType = DischargeTimeType.Off;
									break;

								case 32:
									piezoPassiveSensor.DischargeTimeType = DischargeTimeType.Moderate1;
									break;

								case 33:
									piezoPassiveSensor.DischargeTimeType = DischargeTimeType.Fast;
									break;

								default:
									piezoPassiveSensor.DischargeTimeType = DischargeTimeType.Moderate1;
									break;
							}

							piezoPassiveSensor.Scaling = scaling;
							piezoPassiveSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							piezoPassiveSensor.Scaling.MaxHardwareEngineeringRange = (piezoPassiveSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							piezoPassiveSensor.Scaling.MinHardwareEngineeringRange = (piezoPassiveSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							piezoPassiveSensor.Scaling.MinEngineeringRange = piezoPassiveSensor.Scaling.MinHardwareEngineeringRange;
							sensor = piezoPassiveSensor;
							break;

						case SensorType.PWM:
							PwmSensor pwmSensor = (PwmSensor)SensorFactory.CreateSensor(SensorType.PWM);
							pwmSensor.PwmType = PwmType.ActiveHiPulse;
							pwmSensor.ActiveSupplyType = ActiveSupplyType.Off;
							pwmSensor.ActiveSupplyValue = 0;
							// Adaptation code 23 selects pulse input, and every other code selects
							// level input. The glitch filter is fixed at 0 here and does not
							// depend on the parameter list, unlike the frequency and counter
							// branches.
							pwmSensor.DigitalInputType = sensorAdaptationCode == 23 ? DigitalInputType.ActivePulse : DigitalInputType.ActiveLevel;
							pwmSensor.GlitchFilter = 0;
							pwmSensor.IsTerminationEnabled = false;
							pwmSensor.Polarity = PolarityType.Normal;
							pwmSensor.Scaling = scaling;
							pwmSensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							Seldavik.Api.Mgc.Utils.MgcSensorMapper.GetMinAndMaxElectrical(sensorAdditionalFunctionCode, out minElectricalOfSensor, out maxElectricalOfSensor, AmplifierType.Unknown, null, ConnectionBoardType.Unknown);
							pwmSensor.Scaling.MaxHardwareEngineeringRange = (pwmSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(maxElectricalOfSensor);
							pwmSensor.Scaling.MinHardwareEngineeringRange = (pwmSensor.Scaling as IScalingCalculation).CalculateEngineeringValue(minElectricalOfSensor);
							pwmSensor.Scaling.MinEngineeringRange = pwmSensor.Scaling.MinHardwareEngineeringRange;
							sensor = pwmSensor;
							break;

						default:
							// Any sensor type without its own case gets an unknown sensor with the
							// two-point scaling and a range symmetric about zero. For example, a
							// connector maximum of 100 gives a minimum of -100. No hardware range
							// is set on this path.
							sensor = SensorFactory.CreateSensor(SensorType.Unknown);
							sensor.Scaling = scaling;
							sensor.Scaling.MaxEngineeringRange = this.GetMaxEngineeringOfSelectedConnector();
							sensor.Scaling.MinEngineeringRange = -sensor.Scaling.MaxEngineeringRange;
							break;
					}
				}
			}
			catch (Exception) {

				// The bare throw rethrows with the original stack trace. Nothing is handled or
				// wrapped, so parse, query and indexing errors reach the caller unchanged.
				throw;
			}
			// Null when the adaptation reply had fewer than two fields; otherwise the sensor built
			// by the matching branch.
			return sensor;
		}
	}
}
