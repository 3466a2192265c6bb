/*
 * Tests the CY_Product DAL against a freshly built database. The first test adds, reads, updates,
 * flags and deletes dish records. The second inserts a set-meal dish directly with SQL and checks
 * each list and search query. The others check the next free dish code and the free-text search.
 * Expected counts rely on the sample script, which holds three dishes: two in category 0101 and
 * one in 0102.
 */
using System;
using System.Data;
using Xunit;

namespace EVBEVO.Tests
{
    /// <summary>
    /// Dish records, lists, searches and the next dish code (DAL CY_Product) against the database.
    /// </summary>
    public class CY_ProductTests : DbTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own DAL object and,
        /// through the DbTest constructor, its own database.
        /// </summary>
        private readonly EVBEVO.DAL.CY_Product dal = new EVBEVO.DAL.CY_Product();

        /// <summary>
        /// Builds an unsaved dish in category 0102 with fixed settings, so that only the code and
        /// name differ between calls. The test reads MaxDiscount 0.9m back to check that decimals
        /// survive the round trip.
        /// </summary>
        private static EVBEVO.Model.CY_Product Dish(string code, string name)
        {
            EVBEVO.Model.CY_Product model = new EVBEVO.Model.CY_Product();
            model.LBCode = "0102";
            model.Code = code;
            model.CodeName = name;
            model.PYM = "SLTD";
            model.DiscountFlag = 1;
            model.MaxDiscount = 0.9m;
            model.TBFlag = 0;
            model.ZCPrint = "凉菜间";
            model.Remark = "正常";
            return model;
        }

        [Fact]
        public void DishRecordsAreAddedReadChangedAndDeleted()
        {
            // Add returns the new identity, and GetModel(long) reads it back by id.
            long id = dal.Add(Dish("02002", "酸辣土豆丝"));
            Assert.True(id > 0);
            EVBEVO.Model.CY_Product model = dal.GetModel(id);
            Assert.Equal("酸辣土豆丝", model.CodeName);
            Assert.Equal(0.9m, model.MaxDiscount);

            model.CodeName = "醋溜土豆丝";
            Assert.True(dal.Update(model));
            // The string overload of GetModel looks the dish up by code, so this checks the update
            // through a second access path.
            Assert.Equal("醋溜土豆丝", dal.GetModel("02002").CodeName);
            // SetISDis writes DiscountFlag, which was 1 from Dish, so reading 0 back by code
            // proves the write.
            dal.SetISDis(id, 0);
            Assert.Equal(0, dal.GetModelByCode("02002").DiscountFlag);

            Assert.True(dal.Delete(id));
            Assert.Null(dal.GetModel(id));
            // A second delete of the same id finds no row and returns false rather than throwing.
            Assert.False(dal.Delete(id));

            long a = dal.Add(Dish("02003", "a"));
            long b = dal.Add(Dish("02004", "b"));
            // DeleteList takes the ids as one comma-joined string, for example "7,8".
            Assert.True(dal.DeleteList(a + "," + b));
            Assert.Null(dal.GetModelByCode("02004"));

            // 01001 is a sample dish. Deleting by code must also remove its CY_Product_Property
            // rows, which is checked with raw SQL.
            Assert.True(dal.DeleteByCode("01001"));
            Assert.Null(dal.GetModelByCode("01001"));
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(1) from CY_Product_Property where Code=@c", "@c", "01001")));
        }

        [Fact]
        public void DishListsAndSearches()
        {
            // Adds a fourth dish, a set meal (TBFlag=1, PersonCount 4) in category 0203, with one
            // property row priced 188/168 and goodsattid N1.
            Exec("insert into CY_Product(LBCode,Code,CodeName,TBFlag,PersonCount,Remark) values ('0203','03001',@n,1,4,'')", "@n", "四人套餐");
            Exec("insert into CY_Product_Property(Code,Units,Price,HYPrice,goodsattid) values ('03001',@u,188,168,'N1')", "@u", "套");

            // GetList takes a raw WHERE fragment. The second overload adds a top count, an order
            // and a field list.
            Assert.Equal(2, dal.GetList("CY_Product.LBCode='0101'").Tables[0].Rows.Count);
            DataTable top = dal.GetList(1, "TBFlag=1", "Code desc", "Code,CodeName").Tables[0];
            Assert.Equal("03001", ((DataRow)Assert.Single(top.Rows))["Code"]);
            // Three sample dishes plus the one inserted above make 4. An empty condition counts
            // every row.
            Assert.Equal(4, dal.GetRecordCount(""));
            Assert.Equal(1, dal.GetRecordCount("TBFlag=1"));
            Assert.Equal(2, dal.GetProductByLieBie("0101").Tables[0].Rows.Count);
            Assert.Equal("否", dal.GetProductListByLieBie("0102").Tables[0].Rows[0]["套餐标记"]);
            Assert.Equal("01001", dal.GetProductByStrWhere("gbjd").Tables[0].Rows[0]["编码"]);
            Assert.Equal(2, dal.GetDish("0101").Tables[0].Rows.Count);
            Assert.Equal(188m, dal.GetTCList().Rows[0]["套餐价格"]);
            // GetProductListByWhere appends its argument to its own condition, so filters start
            // with " and ". The empty filter is expected to return no rows at all.
            Assert.Empty(dal.GetProductListByWhere("").Rows);
            Assert.Single(dal.GetProductListByWhere(" and p.LBCode='0102'").Rows);
            Assert.Equal("宫保鸡丁", dal.GetProductByInput("鸡").Rows[0]["名称"]);
            Assert.Equal(2, dal.GetProductBySmallCode("0101").Rows.Count);
            Assert.Equal("N1", dal.GetNormsList(" and pp.Code='03001'").Rows[0]["网络ID"]);
        }

        [Fact]
        public void NextDishCodeFollowsTheHighestInTheCategory()
        {
            // 0101 holds 01001 and 01002, so the next code is 01003. Empty category 0105 starts at
            // its suffix plus "001", giving 05001.
            Assert.Equal("01003", dal.getMaxCode("0101"));
            Assert.Equal("05001", dal.getMaxCode("0105"));
        }

        [Fact]
        public void SearchMatchesCodeNameCategoryOrMnemonic()
        {
            // "0101" matches the two dishes of that category. An empty term matches all three
            // sample dishes.
            Assert.Equal(2, dal.GetProductByStrWhere("0101").Tables[0].Rows.Count);
            Assert.Equal(3, dal.GetProductByStrWhere("").Tables[0].Rows.Count);
            Assert.Empty(dal.GetProductByInput("不存在").Rows);
        }
    }
}
