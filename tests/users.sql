INSERT INTO UserInfo (UserId, UserName, Email, Phone) VALUES (1, 'Ann Lee', 'ann@example.com', '555-0101');
INSERT INTO UserInfo (UserId, UserName, Email, Phone) VALUES (2, 'Bob Ray', 'bob@example.com', '555-0102');
