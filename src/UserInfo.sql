CREATE TABLE UserInfo (UserId int, UserName nvarchar(50), Email nvarchar(100), Phone nvarchar(20));
