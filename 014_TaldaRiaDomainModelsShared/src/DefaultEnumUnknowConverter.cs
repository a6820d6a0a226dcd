/*
 * Reads enums from JSON like StringEnumConverter, but when a value can't be read it returns a
 * configured default member instead of failing deserialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Reflection;

namespace TaldaRia.Domain.Models.Shared
{
    public class DefaultEnumUnknowConverter : StringEnumConverter
    {
        private readonly int defaultValue;
        public DefaultEnumUnknowConverter() { }
        public DefaultEnumUnknowConverter(int defaultValue)
        {
            this.defaultValue = defaultValue;
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch
            {
                // The integer is parsed as a numeric string, so with defaultValue 0 and an enum
                // that defines 0, an unknown name such as "Foo" yields that member.
                return Enum.Parse(objectType, string.Format("{0}", this.defaultValue));
            }
        }

        public override bool CanConvert(Type objectType)
        {
            // Only enums that define the default value qualify. The parameterless constructor
            // leaves that value at 0, and a nullable enum type fails the IsEnum check.
            return base.CanConvert(objectType)
              && objectType.GetTypeInfo().IsEnum
              && Enum.IsDefined(objectType, this.defaultValue);
        }
    }
}
