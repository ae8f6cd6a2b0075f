using System;
using System.Collections.Generic;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public class PolynomialSegment
    {
        public PolynomialSegment()
        {
            // Terms start empty so a new segment evaluates to 0, not a null failure.
            PolynomialTerms = new List<PolynomialTerm>();
        }

        public PolynomialSegment(double startX):this()
        {
            // The segment applies from StartX up to the next segment's StartX.
            StartX = startX;
        }
        /// <summary>
        /// Gets or sets the segment beginning.
        /// </summary>
        /// <value>
        /// The start x.
        /// </value>
        public double StartX { get; set; }
        /// <summary>
        /// Gets or sets the polynomial terms.
        /// </summary>
        /// <value>
        /// The polynomial terms.
        /// </value>
        public List<PolynomialTerm> PolynomialTerms { get; set; }
    }
}
