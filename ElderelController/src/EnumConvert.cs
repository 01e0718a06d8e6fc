/*
 * Converts a name or an integer to an enum member of T, returning the given default instead of
 * throwing when the value is not defined.
 */
using System;

namespace Elderel.Controller
{
    public static class EnumConvert
    {
        public static T Convert<T>(string value, T defaultValue) where T : struct
        {
            // The name must match a member exactly, case included. Numeric strings and
            // comma-joined flag names fall back to the default.
            if (Enum.IsDefined(typeof(T), value)) 
            {
                return (T)Enum.Parse(typeof(T), value);
            }
            else 
            {
                return defaultValue;
            }
        }

        public static T Convert<T>(int value, T defaultValue) where T : struct
        {
            // Only a single defined value passes. Combined flag values that are not declared
            // members return the default.
            if (Enum.IsDefined(typeof(T), value))
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            else
            {
                return defaultValue;
            }
        }
    }
}
