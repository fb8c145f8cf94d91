-- The database that CSqlite makes when its file is missing.
CREATE TABLE tLogin (LoginUser TEXT PRIMARY KEY, LoginPWD TEXT, Authorization INTEGER);
CREATE TABLE tHouseGroup (GroupID INTEGER PRIMARY KEY AUTOINCREMENT, GroupName TEXT);
CREATE TABLE tHouse (HouseID INTEGER PRIMARY KEY AUTOINCREMENT, HouseNO TEXT UNIQUE, MeterSN INTEGER,
    MeterModel INTEGER, GroupID INTEGER);
CREATE TABLE tBill (AutoID INTEGER PRIMARY KEY AUTOINCREMENT, BillCode TEXT, BillState INTEGER, HouseNO TEXT,
    UserName TEXT, UpdateTime DATETIME, CardSN TEXT, Tel TEXT, IDCard TEXT, ContactAddress TEXT, Email TEXT);
CREATE TABLE tBillDetail (AutoID INTEGER PRIMARY KEY AUTOINCREMENT, BillCode TEXT, mType INTEGER, Money REAL,
    UpdateTime DATETIME, CardSN TEXT, Year INTEGER, Month INTEGER, Day INTEGER);
CREATE TABLE tSysParam (Idx INTEGER PRIMARY KEY, Value TEXT);
CREATE TABLE tTariffs (AutoID INTEGER PRIMARY KEY AUTOINCREMENT, RateNO INTEGER, StartTime_Hour INTEGER,
    StartTime_Min INTEGER, EndTime_Hour INTEGER, EndTime_Min INTEGER);
CREATE TABLE tDayConst (Day INTEGER PRIMARY KEY);
INSERT INTO tDayConst (Day) VALUES (1), (2), (3), (4), (5), (6), (7), (8), (9), (10), (11), (12), (13), (14), (15),
    (16), (17), (18), (19), (20), (21), (22), (23), (24), (25), (26), (27), (28), (29), (30), (31);
INSERT INTO tLogin (LoginUser, LoginPWD, Authorization) VALUES ('admin', 'admin', 1);
INSERT INTO tSysParam (Idx, Value) VALUES (7, 'USD');
