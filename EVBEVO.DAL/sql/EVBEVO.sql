-- EVBEVO 餐饮系统数据库脚本（SQL Server）
-- 每张表只含程序SQL用到的列；金额、数量为decimal(18,4)

CREATE TABLE CY_Product (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LBCode varchar(10) NULL,
    Code varchar(10) NULL,
    CodeName varchar(50) NULL,
    PYM varchar(20) NULL,
    Num decimal(18,4) NULL,
    DiscountFlag int NULL,
    MaxDiscount decimal(18,4) NULL,
    TBFlag int NULL,
    CaclType int NULL,
    MarkType varchar(50) NULL,
    CFPrint1 varchar(50) NULL,
    CFPrint2 varchar(50) NULL,
    CFprint3 varchar(50) NULL,
    CFPrint4 varchar(50) NULL,
    CFZDPrint varchar(50) NULL,
    ZCPrint varchar(50) NULL,
    PCPrint varchar(50) NULL,
    LimiTime int NULL,
    Marker varchar(10) NULL,
    Pic varchar(50) NULL,
    Remark varchar(100) NULL,
    Memo varchar(250) NULL,
    goodsid bigint NULL,
    PersonCount int NULL,
    TakeawayFlag int NULL,
    RecommendDishesFlag int NULL,
    AutoSubtract int NULL,
    SubType int NULL
)
GO
CREATE TABLE CY_Product_Property (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code varchar(10) NULL,
    Norms varchar(20) NULL,
    Units varchar(10) NULL,
    Price decimal(18,4) NULL,
    HYPrice decimal(18,4) NULL,
    ShiFouShiJia int NULL,
    ShiJiaMoney decimal(18,4) NULL,
    JiaGongTiCheng decimal(18,4) NULL,
    FuWuTiCheng decimal(18,4) NULL,
    ChengBenJia decimal(18,4) NULL,
    goodsattid varchar(20) NULL
)
GO
CREATE TABLE CY_Leibie (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BigCode varchar(10) NULL,
    SmallCode varchar(10) NULL,
    SmallName varchar(50) NULL
)
GO
CREATE TABLE CY_Tai (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TingBH varchar(10) NULL,
    TaiBH varchar(10) NULL,
    TaiName varchar(50) NULL,
    MaxPerson int NULL,
    StartTime datetime NULL,
    Status int NOT NULL,
    LSH varchar(20) NULL,
    Waiter varchar(20) NULL,
    MinCostMoney decimal(18,4) NOT NULL,
    FeesType varchar(10) NULL
)
GO
CREATE TABLE CY_LiuShui (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LSH varchar(20) NULL,
    TingBH varchar(10) NULL,
    TaiBH varchar(10) NULL,
    StartTime datetime NULL
)
GO
CREATE TABLE CY_YingYe (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LSH varchar(20) NULL,
    TingBH varchar(10) NULL,
    TaiBH varchar(10) NULL,
    AddPerson varchar(20) NULL,
    AddDept varchar(20) NULL,
    StartTime datetime NULL,
    Code varchar(10) NULL,
    CodeName varchar(50) NULL,
    Norms varchar(20) NULL,
    Units varchar(10) NULL,
    Price decimal(18,4) NULL,
    PriceTotal decimal(18,4) NULL,
    HYPrice decimal(18,4) NULL,
    HYPriceTotal decimal(18,4) NULL,
    Cnt decimal(18,4) NULL,
    DiscountFlag int NULL,
    TopLiCnt decimal(18,4) NULL,
    TopLiMoney decimal(18,4) NULL,
    CaclType int NULL,
    TurnFlag int NULL,
    Status varchar(10) NULL,
    MarkMethod varchar(50) NULL,
    PYM varchar(20) NULL,
    Remark varchar(100) NULL,
    BigLB varchar(10) NULL,
    SmalLB varchar(10) NULL,
    MinCostFlag int NULL,
    AddLS varchar(20) NULL,
    MarkStatus varchar(10) NULL,
    Flag int NULL,
    DisCount decimal(18,4) NULL,
    PrintFlag int NULL,
    TCBH varchar(10) NULL,
    TCMC varchar(50) NULL,
    WaitStatus varchar(10) NULL,
    TCMXId varchar(20) NULL,
    WaitMoney decimal(18,4) NULL,
    CostPrice decimal(18,4) NULL,
    Macher varchar(10) NULL,
    MachMoney decimal(18,4) NULL
)
GO
CREATE TABLE CY_Employee (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmpCode varchar(10) NULL,
    EmpName varchar(20) NULL,
    PassWord varchar(50) NULL
)
GO
CREATE TABLE CY_HSysPara (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ParaType varchar(20) NULL,
    ParaName varchar(50) NULL,
    Para varchar(100) NULL
)
GO
CREATE TABLE Print_PrintTask (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ModelType int NULL,
    PrintCode varchar(50) NULL,
    TaskCount int NULL,
    TaskStatus int NULL,
    TaskTime datetime NULL,
    PrintData varbinary(max) NULL
)
GO
CREATE TABLE SCM_Bill (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderType varchar(10) NULL,
    MaxBH varchar(20) NULL,
    KjYear int NULL,
    Period int NULL
)
GO
CREATE TABLE SCM_InOutMain (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InoutClassCode int NULL,
    DeptCode varchar(10) NULL,
    PersonCode varchar(10) NULL,
    CusCode varchar(10) NULL,
    SuppCode varchar(10) NULL,
    PurOrderCode varchar(20) NULL,
    Marker varchar(10) NULL,
    CheckMan varchar(10) NULL,
    KeepMan varchar(10) NULL,
    KjYear int NULL,
    BillCode varchar(20) NULL,
    Period int NULL,
    Remark varchar(50) NULL,
    BillDate datetime NULL,
    StoreCode varchar(10) NULL,
    InoutFlag int NULL,
    PurCode varchar(10) NULL,
    OperCode int NULL,
    OperBillCode varchar(20) NULL,
    ChargeFlag int NULL
)
GO
CREATE TABLE SCM_InOutChild (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Price decimal(18,4) NULL,
    SendMoney decimal(18,4) NULL,
    ReciveMoney decimal(18,4) NULL,
    BatchNo varchar(10) NULL,
    InvalidDate datetime NULL,
    BillCode varchar(20) NULL,
    StoreCode varchar(10) NULL,
    AreaCode varchar(10) NULL,
    GoodsCode varchar(10) NULL,
    ShouldSendCnt decimal(18,4) NULL,
    RealSendCnt decimal(18,4) NULL,
    ShouleReciveCnt decimal(18,4) NULL,
    RealReciveCnt decimal(18,4) NULL,
    Remak varchar(50) NULL
)
GO
CREATE TABLE SCM_RunAcc (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderDate datetime NULL,
    BillNo varchar(20) NULL,
    OrderType int NULL,
    StoreCode varchar(10) NULL,
    AreaCode varchar(10) NULL,
    RecieveCnt decimal(18,4) NULL,
    SendCnt decimal(18,4) NULL,
    Price decimal(18,4) NULL,
    CustCode varchar(10) NULL,
    SupplierCode varchar(10) NULL,
    Executor varchar(10) NULL,
    State int NULL,
    Remark varchar(50) NULL,
    GoodsCode varchar(10) NULL
)
GO
CREATE TABLE SCM_NowAcc (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StoreCode varchar(10) NULL,
    GoodsCode varchar(10) NULL,
    CurCnt decimal(18,4) NULL,
    CurTotalMoney decimal(18,4) NULL,
    CurPrice decimal(18,4) NULL
)
GO
CREATE TABLE SCM_ProMaterial (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProCode varchar(10) NULL,
    GoodsCode varchar(10) NULL,
    Quantity decimal(18,4) NULL
)
GO
CREATE TABLE SCM_transfersMain (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    State int NULL,
    BillNo varchar(20) NULL,
    BillDate datetime NULL,
    SendStoreCode varchar(10) NULL,
    SendArearCode varchar(10) NULL,
    SendMan varchar(10) NULL,
    ReciveStoreCode varchar(10) NULL,
    ReciveArearCode varchar(10) NULL,
    Remark varchar(50) NULL
)
GO
CREATE TABLE SCM_transfersChild (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Remark varchar(50) NULL,
    BillNo varchar(20) NULL,
    GoodsCode varchar(10) NULL,
    GoodsName varchar(20) NULL,
    GoodsCnt decimal(18,4) NULL,
    GoodsUnits varchar(10) NULL,
    GoodsNorms varchar(10) NULL,
    Price decimal(18,4) NULL,
    PriceTotal decimal(18,4) NULL
)
GO
CREATE TABLE SCM_TrukMain (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Marker varchar(10) NULL,
    MarkDate datetime NULL,
    KJYear int NULL,
    period int NULL,
    BillNo varchar(20) NULL,
    BillDate datetime NULL,
    StoreCode varchar(10) NULL,
    AreaCode varchar(10) NULL,
    keepman varchar(10) NULL,
    turkPerson1 varchar(10) NULL,
    turkPerson2 varchar(10) NULL,
    responsible varchar(10) NULL
)
GO
CREATE TABLE SCM_TrukChild (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CaclDate datetime NULL,
    CaclBillNo varchar(20) NULL,
    CaclType int NULL,
    BillNo varchar(20) NULL,
    GoodsCode varchar(10) NULL,
    AccCnt decimal(18,4) NULL,
    TrukCnt decimal(18,4) NULL,
    Price decimal(18,4) NULL,
    OverageCnt decimal(18,4) NULL,
    LossCnt decimal(18,4) NULL,
    Remark varchar(50) NULL
)
GO
CREATE TABLE SCM_InvocMain (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Remark varchar(50) NULL,
    State int NULL,
    BillNo varchar(20) NULL,
    BillDate datetime NULL,
    SendStoreCode varchar(10) NULL,
    SendArearCode varchar(10) NULL,
    SendMan varchar(10) NULL,
    ReciveDeptCode varchar(10) NULL,
    ReciveType varchar(10) NULL,
    ReciveMan varchar(10) NULL
)
GO
CREATE TABLE SCM_InvoChild (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Remark varchar(50) NULL,
    BillNo varchar(20) NULL,
    GoodsCode varchar(10) NULL,
    GoodsName varchar(20) NULL,
    GoodsCnt decimal(18,4) NULL,
    GoodsUnits varchar(10) NULL,
    GoodsNorms varchar(10) NULL,
    Price decimal(18,4) NULL,
    PriceTotal decimal(18,4) NULL
)
GO
CREATE TABLE SCM_Ledger (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StoreCode varchar(10) NULL,
    GoodsCode varchar(10) NULL,
    KjYear int NULL,
    Period int NULL,
    ReciveCnt decimal(18,4) NULL,
    ReciveMoney decimal(18,4) NULL,
    SendCnt decimal(18,4) NULL,
    SendMoeny decimal(18,4) NULL
)
GO
CREATE TABLE Scm_Store (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DM varchar(10) NULL
)
GO
-- 出入库明细（会计年度、期间取自单据头）
CREATE VIEW V_SCM_InOutChild AS
SELECT c.StoreCode, c.GoodsCode, m.KjYear, m.Period, c.RealReciveCnt, c.ReciveMoney, c.RealSendCnt, c.SendMoney
FROM SCM_InOutChild c INNER JOIN SCM_InOutMain m ON c.BillCode = m.BillCode
GO
-- 门店调拨明细（会计年度、期间取自单据日期）
CREATE VIEW V_Scm_TransfersChild AS
SELECT m.SendStoreCode, m.ReciveStoreCode, c.GoodsCode, YEAR(m.BillDate) AS KjYear, MONTH(m.BillDate) AS Period, c.GoodsCnt, c.Price, c.PriceTotal
FROM SCM_transfersChild c INNER JOIN SCM_transfersMain m ON c.BillNo = m.BillNo
GO
-- 盘点明细
CREATE VIEW V_Scm_TrukChild AS
SELECT m.StoreCode, c.GoodsCode, m.KJYear AS KjYear, m.period AS Period, c.OverageCnt, c.LossCnt, c.Price
FROM SCM_TrukChild c INNER JOIN SCM_TrukMain m ON c.BillNo = m.BillNo
GO
