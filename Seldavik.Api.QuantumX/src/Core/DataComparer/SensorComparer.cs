/*
 * Reconciles a sensor configuration the user demanded with the one read back from the device. It
 * overwrites the demanded objects in place and appends a Problem to the caller's list for each
 * value it changes and for each type mismatch or missing realized object. Each
 * CompareAndTakeChanges overload runs the reflection pass on the Sensor, then on its Scaling, and
 * then narrows the engineering range. The channel overloads first take the Sensor from each
 * channel. The reflection pass copies only value-type and string properties, so the
 * reference-typed Scaling needs its own pass. Properties in the two exclusion lists are left to
 * AdaptEngineeringRange or kept as demanded.
 */
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Constants;
using Seldavik.Api.SensorDB.Entities;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Seldavik.Api.QuantumX.Core.DataComparer
{
    /// <summary>
    /// Is used for reflection / comparing two sensor objects with each other - for example the one
    /// defined by the user and the one read from the device
    /// </summary>
    internal static class SensorComparer
    {
        #region variables

        /// <summary>
        /// Sensor properties the reflection pass leaves alone: the demanded values stay as they
        /// are, and no warning is raised even when the device differs.
        /// </summary>
        private static readonly List<string> _excludedSensorProperties = new List<string>
        {
            PropertyName.SENSOR_SENSORID,
            PropertyName.SENSOR_CATEGORYPOSITIONNO,
            PropertyName.SENSOR_ISUSERDEFINED,
            PropertyName.SENSOR_LASTMODIFIEDDATE
        };

        /// <summary>
        /// IsEngineeringRangeRms is kept as demanded. Max and Min are skipped here because
        /// AdaptEngineeringRange narrows them instead of overwriting them outright.
        /// </summary>
        private static readonly List<string> _excludedScalingProperties = new List<string>
        {
            PropertyName.SCALING_ISENGINEERINGRANGERMS,
            PropertyName.SCALING_MAXENGINEERINGRANGE,
            PropertyName.SCALING_MINENGINEERINGRANGE
        };

        #endregion

        #region internal work methods

        internal static void CompareAndTakeChanges(Sensor demandedSensor, Sensor realizedSensor,
            QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            // If either side is missing, nothing is compared, changed or reported.
            if (demandedSensor != null && realizedSensor != null)
            {
                // The demanded sensor is the problem context for both passes, so Scaling warnings
                // point at the owning sensor.
                GenericCompareAndTakeChanges(demandedSensor, realizedSensor, _excludedSensorProperties,
                    deviceForAddingProblems, demandedSensor, Common.Enums.SettingType.Sensor, problems);

                GenericCompareAndTakeChanges(demandedSensor.Scaling, realizedSensor.Scaling,
                    _excludedScalingProperties, deviceForAddingProblems, demandedSensor, 
                    Common.Enums.SettingType.Scaling, problems);

                // Runs last and touches only Max and Min, which the Scaling pass skipped.
                AdaptEngineeringRange(demandedSensor, realizedSensor, deviceForAddingProblems, problems);
            }
        }

        internal static void CompareAndTakeChanges(QuantumXAnalogInChannel demandedAnalogInChannel, 
            QuantumXAnalogInChannel realizedChannel, QuantumXDevice deviceForAddingProblems,
            List<Problem> problems)
        {
            if (demandedAnalogInChannel != null && realizedChannel != null)
            {
                // Either channel's Sensor may be null. The generic passes tolerate that, and
                // AdaptEngineeringRange returns without a Scaling on both sides.
                Sensor demandedSensor = demandedAnalogInChannel.Sensor;
                Sensor realizedSensor = realizedChannel.Sensor;

                GenericCompareAndTakeChanges(demandedSensor, realizedSensor, _excludedSensorProperties,
                    deviceForAddingProblems, demandedSensor, Common.Enums.SettingType.Sensor, problems);

                GenericCompareAndTakeChanges(demandedSensor?.Scaling, realizedSensor?.Scaling,
                    _excludedScalingProperties, deviceForAddingProblems, demandedSensor,
                    Common.Enums.SettingType.Scaling, problems);

                AdaptEngineeringRange(demandedSensor, realizedSensor, deviceForAddingProblems, problems);
            }
        }

        /// <summary>
        /// Same sequence as the analog-input overload, applied to the Fbg channel's sensor.
        /// </summary>
        internal static void CompareAndTakeChanges(QuantumXFbgChannel demandedFbgChannel,
            QuantumXFbgChannel realizedChannel, QuantumXDevice deviceForAddingProblems,
            List<Problem> problems)
        {
            if (demandedFbgChannel != null && realizedChannel != null)
            {
                Sensor demandedSensor = demandedFbgChannel.Sensor;
                Sensor realizedSensor = realizedChannel.Sensor;

                GenericCompareAndTakeChanges(demandedSensor, realizedSensor, _excludedSensorProperties,
                    deviceForAddingProblems, demandedSensor, Common.Enums.SettingType.Sensor, problems);

                GenericCompareAndTakeChanges(demandedSensor?.Scaling, realizedSensor?.Scaling,
                    _excludedScalingProperties, deviceForAddingProblems, demandedSensor,
                    Common.Enums.SettingType.Scaling, problems);

                AdaptEngineeringRange(demandedSensor, realizedSensor, deviceForAddingProblems, problems);
            }
        }

        /// <summary>
        /// Narrows the demanded engineering range so it lies within the device's and never widens
        /// it. Each bound moves to the device's bound only when the demanded one lies outside it,
        /// and each moved bound adds one ValueAdaptedWarning.
        /// </summary>
        private static void AdaptEngineeringRange(Sensor demandedSensor, Sensor realizedSensor,
            QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            // Without a Scaling on both sides there is no range to narrow; the generic pass has
            // already reported a demanded Scaling that the device lacks.
            if (demandedSensor?.Scaling == null || realizedSensor?.Scaling == null)
            {
                return;
            }

            // The direction is taken from the user's own range. When Max equals Min, the range
            // counts as falling.
            bool rising = demandedSensor.Scaling.MaxEngineeringRange > demandedSensor.Scaling.MinEngineeringRange;

            // Rising example: demanded 0..100 against device 0..50 gives 100 > 50, so Max becomes
            // 50 and the warning carries "100" and "50"; Min stays 0 because 0 < 0 is false.
            // Falling example: demanded Max -10, Min 10 against device Max -5 gives -10 < -5, so
            // Max becomes -5.
            bool adaptMax = rising
                ? demandedSensor.Scaling.MaxEngineeringRange > realizedSensor.Scaling.MaxEngineeringRange
                : demandedSensor.Scaling.MaxEngineeringRange < realizedSensor.Scaling.MaxEngineeringRange;
            if (adaptMax)
            {
                problems.Add(
                    new ValueAdaptedWarning(
                        deviceForAddingProblems,
                        demandedSensor,
                        Common.Enums.SettingType.Scaling,
                        PropertyName.SCALING_MAXENGINEERINGRANGE,
                        demandedSensor.Scaling.MaxEngineeringRange.ToString(),
                        realizedSensor.Scaling.MaxEngineeringRange.ToString()
                    )
                );
                demandedSensor.Scaling.MaxEngineeringRange = realizedSensor.Scaling.MaxEngineeringRange;
            }

            // Mirror of the Max test: a rising range raises Min up to the device's Min, and a
            // falling one lowers it down to it.
            bool adaptMin = rising
                ? demandedSensor.Scaling.MinEngineeringRange < realizedSensor.Scaling.MinEngineeringRange
                : demandedSensor.Scaling.MinEngineeringRange > realizedSensor.Scaling.MinEngineeringRange;
            if (adaptMin)
            {
                problems.Add(
                    new ValueAdaptedWarning(
                        deviceForAddingProblems,
                        demandedSensor,
                        Common.Enums.SettingType.Scaling,
                        PropertyName.SCALING_MINENGINEERINGRANGE,
                        demandedSensor.Scaling.MinEngineeringRange.ToString(),
                        realizedSensor.Scaling.MinEngineeringRange.ToString()
                    )
                );
                demandedSensor.Scaling.MinEngineeringRange = realizedSensor.Scaling.MinEngineeringRange;
            }
        }

        /// <summary>
        /// Copies each differing public writable value-type, enum or string property from the
        /// realized object onto the demanded one, unless its name is in excludeProperties; a null
        /// list excludes nothing. Each copy adds a ValueAdaptedWarning. Reference-typed properties
        /// are not compared, which is why Scaling gets a separate call.
        /// </summary>
        private static void GenericCompareAndTakeChanges(object demandedInstance, object realizedInstance,
            List<string> excludeProperties, QuantumXDevice deviceForAddingProblems,
            Sensor sensorForAddingProblems, Common.Enums.SettingType problemSettingType,
            List<Problem> problems)
        {
            #region null checks

            if (demandedInstance == null && realizedInstance == null)
            {
                return;
            }
            // With no demanded object there is nothing to update, so a device value alone is
            // ignored without a problem.
            if (demandedInstance == null && realizedInstance != null)
            {
                return;
            }
            // A demanded object the device lacks cannot be reconciled. This error uses the
            // constructor without a sensor and labels itself with the object's ToString().
            if (demandedInstance != null && realizedInstance == null)
            {
                problems.Add(new TypeNotSupportedError(deviceForAddingProblems, problemSettingType,
                    demandedInstance.GetType().FullName)
                { PropertyName = demandedInstance.ToString() });
                return;
            }

            #endregion

            Type type1 = demandedInstance.GetType();
            Type type2 = realizedInstance.GetType();
            // Compares exact runtime types, so a derived type on one side counts as a mismatch and
            // no property is compared.
            if (type1 != type2)
            {
                problems.Add(new TypeNotSupportedError(deviceForAddingProblems, sensorForAddingProblems,
                    problemSettingType, type1.Name));
                return;
            }
            PropertyInfo[] props = type1.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);
            foreach (PropertyInfo prop in props)
            {
                // Only writable properties are compared, because a difference is resolved by
                // SetValue on the demanded instance.
                if (prop.CanWrite)
                {
                    if (excludeProperties == null || !excludeProperties.Contains(prop.Name))
                    {
                        Type type = prop.PropertyType;
                        object value1 = prop.GetValue(demandedInstance, null);
                        object value2 = prop.GetValue(realizedInstance, null);
                        // Nullable<T> counts as a value type, and GetValue boxes an empty one as
                        // null, which the null branches below rely on.
                        if (type.IsValueType || type == typeof(string) || type.IsEnum)
                        {
                            #region Compare ValueTypes, strings (nullables)

                            // for null value defined by user, we accept the value int he device as well (was done before)
                            if (value1 != null && value2 != null)
                            {
                                // Equals on the boxed values compares by value, so two separately
                                // boxed 2.0 values match.
                                if (!value1.Equals(value2))
                                {
                                    problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, sensorForAddingProblems,
                                        problemSettingType, prop.Name, value1.ToString(), value2.ToString()));
                                    // The demanded instance takes the device's value, so the
                                    // caller afterwards sees the realized setting.
                                    prop.SetValue(demandedInstance, value2, null);
                                }
                            }
                            else if (value1 == null && value2 != null)
                            {
                                // A null or whitespace device string is not copied and the
                                // demanded null stays; a non-string value is taken whenever it is
                                // non-null. When the demanded value is set and the device value is
                                // null, neither branch runs and nothing changes.
                                if (type != typeof(string) || !string.IsNullOrWhiteSpace(value2 as string)) // take string only if value is given
                                {
                                    problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, sensorForAddingProblems,
                                        problemSettingType, prop.Name, "null", value2.ToString()));
                                    prop.SetValue(demandedInstance, value2, null);
                                }
                            }

                            #endregion
                        }
                    }
                }
            }
        }
        #endregion
    }
}
