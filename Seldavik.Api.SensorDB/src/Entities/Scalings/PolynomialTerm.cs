/*
 * Holds one polynomial term, which PolynomialScaling evaluates as Coefficient times the input
 * raised to Exponent, using double arithmetic.
 */
using System;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public class PolynomialTerm
    {
        public PolynomialTerm()
        {
            
        }

        public PolynomialTerm(decimal coefficient, int exponent)
        {
            Coefficient = coefficient;
            Exponent = exponent;
        }

        public int Exponent { get; set; }
        public decimal Coefficient { get; set; }
    }
}
