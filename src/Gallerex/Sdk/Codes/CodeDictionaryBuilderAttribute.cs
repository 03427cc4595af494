/*
 * Attribute allowed only on enums; it stores the given builder Type as is, to be read back through
 * builderType.
 */
using System;

namespace Gallerex.Sdk.Codes
{
    /// <summary>
    ///     列挙型にそのディクショナリビルダーを結びつける属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class CodeDictionaryBuilderAttribute : Attribute
    {
        public CodeDictionaryBuilderAttribute(Type builderType)
        {
            this.builderType = builderType;
        }

        public Type builderType { get; private set; }
    }
}
