using System;

namespace ZensaTec.Resources
{
    /// <summary>
    /// Product facts.
    /// </summary>
    public static class ProductResources
    {
        /// <summary>
        /// Address of the shop page.
        /// </summary>
        public const String PurchaseLink = "https://www.zensatec.com/shop";
    }
}
