// 名前空間のみ: 呼び出し側はこの名前空間を using するが、その型を使わない
namespace Gallerex.Sdk.Core.Utility
{
}
