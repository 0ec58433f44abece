namespace WindowsFormsApplication1
{
    /// <summary>
    /// One price row per SKU of a product, identified by ShopCode and ItemCode. All price fields
    /// are nullable, so a row can leave unused price kinds empty.
    /// </summary>
    public class OtherItemSkus
    {
        /// <summary>
        /// 主键
        /// </summary>
        public long ListID { get; set; }
        /// <summary>
        /// 本网商家编码
        /// </summary>
        public string ShopCode { get; set; }
        /// <summary>
        /// 本网产品编码
        /// </summary>
        public string ItemCode { get; set; }
        /// <summary>
        /// 价格对应的SkuId,颜色:型号:尺寸等组成的id
        /// </summary>
        public string SkuId { get; set; }
        /// <summary>
        /// skuid对应的名称
        /// </summary>
        public string SkuAttrName { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string SkuImageUrl { get; set; }
        /// <summary>
        /// 双元素/三元素规格
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 单元素 - 按包装规格
        /// </summary>
        public decimal? PackaSinglePrice { get; set; }
        /// <summary>
        /// 单元素 - 按批发量
        /// </summary>
        public decimal? BulkSinglePrice { get; set; }
        /// <summary>
        /// 单元素 - 按批发量、包装规格
        /// </summary>
        public decimal? BulkPackaPrice { get; set; }
    }
}
