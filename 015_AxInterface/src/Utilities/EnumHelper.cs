/*
 * Turns enum values into display text, using a member's Description attribute when it has one and
 * its name when it does not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace AxInterface.Utilities
{
    public static class EnumHelper
    {
        /// <summary>
        /// The value must be one defined member, because its ToString name is looked up as a field
        /// of the enum type.
        /// </summary>
        public static string GetDescription<TEnum>(TEnum _enum) where TEnum : Enum
        {
            return _enum.GetType().GetField(_enum.ToString()).GetCustomAttribute<DescriptionAttribute>()?.Description ?? _enum.ToString();
        }

        public static IEnumerable<KeyValuePair<Enum, string>> GetCollection(Type t) => Enum
            .GetValues(t)
            .Cast<Enum>()
            .Select(e => new KeyValuePair<Enum, string>(e, GetDescription(e)));
    }
}
