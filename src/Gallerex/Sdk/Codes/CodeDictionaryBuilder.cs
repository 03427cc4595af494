namespace Gallerex.Sdk.Codes
{
    /// <summary>
    ///     コードディクショナリビルダーの基底クラス。
    ///     Build(LanguageCode) は子クラスで持つこと。
    /// </summary>
    public class CodeDictionaryBuilder<Code>
    {
    }
}
