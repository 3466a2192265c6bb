namespace TouchCY.FrontPos
{
    /// <summary>
    /// 点菜项（getModelByList 的字典值）
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// 菜品规格ID（CY_Product_Property.ID）
        /// </summary>
        public string ID;
        /// <summary>
        /// 菜品编码
        /// </summary>
        public string Code;
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 规格
        /// </summary>
        public string Norm;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit;
        /// <summary>
        /// 正常价
        /// </summary>
        public decimal Price;
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal HYPrice;
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Count;
        /// <summary>
        /// 是否打折 1是 0否
        /// </summary>
        public string DiscountFlag;
        /// <summary>
        /// 口味
        /// </summary>
        public string Taste;
        /// <summary>
        /// 类别编码（大类两位+小类两位）
        /// </summary>
        public string LBCode;
    }
}
