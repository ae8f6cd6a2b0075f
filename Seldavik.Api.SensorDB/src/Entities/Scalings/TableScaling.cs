using System;
using System.Collections.Generic;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public class TableScaling : PointScalingBase
    {
        public override ScalingType ScalingType =>
            ScalingType.Table;

        /// <summary>
        /// Gets or sets the scaling points. A scaling point consists of engnineering value and electrical value. 
        /// </summary>
        public new List<ScalingPoint> ScalingPoints
        {
            get { return base.ScalingPoints; }
            set { base.SetScalingPoints(value); }
        }
    }
}
