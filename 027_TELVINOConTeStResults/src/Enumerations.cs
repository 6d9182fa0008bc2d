using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Represents a selector.
    /// </summary>
    [CanonicalTarget("53E3B173-BD71-4540-8E18-DA3A8E130643", Serialization.Scope.Global /* Types compatible with the Manager. */)]
    public enum RSMinMaxAveEnum
    {
        /// <summary>
        /// Defines a minimum value.
        /// </summary>
        Min = 0,
        /// <summary>
        /// Defines a maximum value.
        /// </summary>
        Max = 1,
        /// <summary>
        /// Defines an average value.
        /// </summary>
        Ave = 2
    }

    /// <summary>
    /// Represents a type of a set of results.
    /// </summary>
    [CanonicalTarget("4E0300B5-E519-40D1-A903-4034926B9D79", Serialization.Scope.Global /* Types compatible with the Manager. */)]
    public enum RSResultValueTypeEnum
    {
        /// <summary>
        /// Specifies a set of temperatures.
        /// </summary>
        Temperature = 0,
        /// <summary>
        /// Specifies a set of maturities.
        /// </summary>
        Maturity = 1,
        /// <summary>
        /// Specifies a set of tensile strengths.
        /// </summary>
        Strength = 2,
        /// <summary>
        /// Other
        /// </summary>
        Other = 3,
        /// <summary>
        /// Realtive humidity
        /// </summary>
        RelativeHumidity = 4,
        /// <summary>
        /// Vapor content.
        /// </summary>
        VaporContent = 5,
        /// <summary>
        /// Vapor pressure
        /// </summary>
        VaporPressure = 6,
        /// <summary>
        /// Evaporable water
        /// </summary>
        WaterEvap = 7,
        /// <summary>
        /// Non-vaporable water
        /// </summary>
        WaterNonEvap = 8,
        /// <summary>
        /// Wind velocities
        /// </summary>
        WindVelocity = 9,
        /// <summary>
        /// Stresses
        /// </summary>
        Stress = 10,
        /// <summary>
        /// Stress ratio
        /// </summary>
        StressRatio = 11,
        /// <summary>
        /// Strain
        /// </summary>
        Strain = 12,
        /// <summary>
        /// Strain ratio
        /// </summary>
        StrainRatio = 13,
        /// <summary>
        /// Effective E-modulus
        /// </summary>
        EffectiveEmodulus = 14,
        /// <summary>
        /// Tensile strength from crack model
        /// </summary>
        TensileStrength = 15,
    }

    /// <summary>
    /// Represents the type of computations allowed for source results.
    /// </summary>
    [CanonicalTarget("3CC1B1FA-09D5-485A-BCC5-CAECF89CFE0D", Serialization.Scope.Global /* Types compatible with the Manager. */)]
    public enum RSSourceCompTypeEnum
    {
        /// <summary>
        /// From heat analysis.
        /// </summary>
        Heat = 0,
        /// <summary>
        /// From a mesh.
        /// </summary>
        Mesh = 1,
        /// <summary>
        /// From stress analysis.
        /// </summary>
        Stress = 2,
    }
}
