-- EVBEVO 样例数据：一名员工、一个大厅三张台、三个菜类、几道菜及其规格、打印机和原料、两个仓库、出单方式
INSERT INTO CY_Employee (EmpCode, EmpName, PassWord) VALUES ('001', N'管理员', '123')
GO
INSERT INTO CY_Tai (TingBH, TaiBH, TaiName, MaxPerson, Status, Waiter, MinCostMoney, FeesType) VALUES ('01', '0101', N'大厅1号', 4, 0, '', 0, '1');
INSERT INTO CY_Tai (TingBH, TaiBH, TaiName, MaxPerson, Status, Waiter, MinCostMoney, FeesType) VALUES ('01', '0102', N'大厅2号', 4, 0, '', 0, '1');
INSERT INTO CY_Tai (TingBH, TaiBH, TaiName, MaxPerson, Status, Waiter, MinCostMoney, FeesType) VALUES ('01', '0103', N'大厅3号', 8, 0, '', 100, '2')
GO
INSERT INTO CY_Leibie (BigCode, SmallCode, SmallName) VALUES ('01', '01', N'热菜');
INSERT INTO CY_Leibie (BigCode, SmallCode, SmallName) VALUES ('01', '02', N'凉菜');
INSERT INTO CY_Leibie (BigCode, SmallCode, SmallName) VALUES ('02', '03', N'酒水')
GO
INSERT INTO CY_Product (LBCode, Code, CodeName, PYM, DiscountFlag, MaxDiscount, TBFlag, CaclType, CFPrint1, CFPrint2, ZCPrint, PCPrint, Marker, Remark) VALUES ('0101', '01001', N'宫保鸡丁', 'GBJD', 1, 0.8, 0, 0, N'前台', '', N'热菜间', N'备餐间', '01', N'正常');
INSERT INTO CY_Product (LBCode, Code, CodeName, PYM, DiscountFlag, MaxDiscount, TBFlag, CaclType, CFPrint1, CFPrint2, ZCPrint, PCPrint, Marker, Remark) VALUES ('0101', '01002', N'鱼香肉丝', 'YXRS', 1, 0.8, 0, 0, N'前台', '', N'热菜间', N'备餐间', '01', N'正常');
INSERT INTO CY_Product (LBCode, Code, CodeName, PYM, DiscountFlag, MaxDiscount, TBFlag, CaclType, CFPrint1, CFPrint2, ZCPrint, PCPrint, Marker, Remark) VALUES ('0102', '02001', N'拍黄瓜', 'PHG', 1, 0.8, 0, 0, N'前台', '', N'凉菜间', '', '02', N'正常')
GO
INSERT INTO CY_Product_Property (Code, Norms, Units, Price, HYPrice, ShiFouShiJia, ShiJiaMoney, JiaGongTiCheng, FuWuTiCheng, ChengBenJia) VALUES ('01001', N'例', N'份', 28, 25, 0, 0, 1, 0.5, 12);
INSERT INTO CY_Product_Property (Code, Norms, Units, Price, HYPrice, ShiFouShiJia, ShiJiaMoney, JiaGongTiCheng, FuWuTiCheng, ChengBenJia) VALUES ('01002', N'例', N'份', 26, 24, 0, 0, 1, 0.5, 10);
INSERT INTO CY_Product_Property (Code, Norms, Units, Price, HYPrice, ShiFouShiJia, ShiJiaMoney, JiaGongTiCheng, FuWuTiCheng, ChengBenJia) VALUES ('02001', N'例', N'份', 12, 10, 0, 0, 0.5, 0.2, 3)
GO
INSERT INTO CY_HSysPara (ParaType, ParaName, Para) VALUES (N'系统', 'CSDPrintType', '0')
GO
INSERT INTO Scm_Store (DM) VALUES ('01');
INSERT INTO Scm_Store (DM) VALUES ('02')
GO
INSERT INTO SCM_ProMaterial (ProCode, GoodsCode, Quantity) VALUES ('01001', 'G001', 0.2);
INSERT INTO SCM_ProMaterial (ProCode, GoodsCode, Quantity) VALUES ('01001', 'G002', 0.1);
INSERT INTO SCM_ProMaterial (ProCode, GoodsCode, Quantity) VALUES ('02001', 'G003', 0.3)
GO
