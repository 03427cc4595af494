/*
 * Declares a three-value enum whose first member is its default.
 */
namespace Gallerex.Sdk.Util
{
    public enum SortOrder
    {
        /// <summary>
        /// NONE is 0, so an unset SortOrder field holds NONE.
        /// </summary>
        NONE,
        ASC,
        DESC
    }
}
