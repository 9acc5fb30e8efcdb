/*
 * Declares shared enumerations for button state, parameter category and value kind, and a struct
 * holding a parameter's limits.
 */
using System;

namespace Nokia.CareSuite.ConnectionManager
{
    public enum ButtonStatus
    {
        ActiveConnections,
        AdvancedConfigurations
    }

    public enum ParameterType
    {
        NONE, BASIC, ADVANCED
    }

    /// <summary>
    /// Because this is a struct with public fields, assignment copies it, so changes to a copy do
    /// not reach the original.
    /// </summary>
    public struct ValueLimits
    {
        public EnumType enumType;
        public int minValue;
        public int maxValue;
        public int strMaxLength;
        public string[] strValues;
    }

    public enum EnumType
    {
        Unknown,
        Integer,
        String,
        Array
    }

}
