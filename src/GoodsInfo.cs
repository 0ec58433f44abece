namespace WindowsFormsApplication1
{
   /// <summary>
   /// Plain data holder for one scraped product. Nullable numbers stay null when the listing does
   /// not give that value. The Other* fields hold what was scraped, while ShopCode and ItemCode are
   /// this site's own codes.
   /// </summary>
   public class GoodsInfo
    {
        /// <summary>
        /// 主键
        /// </summary>
        public long ListID
        {
            get;
            set;
        }
        /// <summary>
        /// 本网商家编码
        /// </summary>
        public string ShopCode
        {
            get;
            set;
        }
        /// <summary>
        /// 本网产品编码
        /// </summary>
        public string ItemCode
        {
            get;
            set;
        }
        /// <summary>
        /// 采集地址
        /// </summary>
        public string GatherUrl
        {
            get;
            set;
        }
        /// <summary>
        /// 商家编码
        /// </summary>
        public string OtherShopCode
        {
            get;
            set;
        }
        /// <summary>
        /// 商家名称
        /// </summary>
        public string OtherShopName
        {
            get;
            set;
        }
        /// <summary>
        /// 采集的网站产品编码
        /// </summary>
        public string OtherItemCode
        {
            get;
            set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string OtherSubject
        {
            get;
            set;
        }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string OtherImageUrl
        {
            get;
            set;
        }
        /// <summary>
        /// 第三方分类代码
        /// </summary>
        public string OtherCategoryCode
        {
            get;
            set;
        }
        /// <summary>
        /// 交易方式:0-一口价,1-批发价,2-最高批发价,3-最低批发价,4-区间批发价,5-混批价
        /// </summary>
        public int? OtherTrade
        {
            // Null means the trade mode was not read. For code 4, the range ends go in
            // OtherLowerPrice and OtherHighPrice.
            get;
            set;
        }
        /// <summary>
        /// 出货地，如果这么广东
        /// </summary>
        public string OtherShip
        {
            get;
            set;
        }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal? OtherPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 区间批发最低价
        /// </summary>
        public decimal? OtherLowerPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 区间批发最高价
        /// </summary>
        public decimal? OtherHighPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 指定规格单价，有该规格价格更便宜
        /// </summary>
        public decimal? OtherPackagePrice
        {
            get;
            set;
        }
        /// <summary>
        /// 物流名称
        /// </summary>
        public string OtherLogisName
        {
            get;
            set;
        }
        /// <summary>
        /// 指定规格，例如：200克/袋
        /// </summary>
        public string OtherLotnum
        {
            get;
            set;
        }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? OtherBulkDiscount
        {
            get;
            set;
        }
        /// <summary>
        /// 批发量
        /// </summary>
        public decimal? OtherBulkNum
        {
            get;
            set;
        }
        /// <summary>
        /// 价格/批发量，大于该批发量时单价
        /// </summary>
        public decimal? OtherBulkPrice
        {
            // Applies once the quantity bought exceeds OtherBulkNum.
            get;
            set;
        }
        /// <summary>
        /// 批发量比较价格
        /// </summary>
        public decimal? OtherBulkPackagePrice
        {
            get;
            set;
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get;
            set;
        }
    }
}
