-- The blog's schema in MariaDB's dialect: tables, seed blog categories and the stored procedures that DataAccess calls.
-- An empty string passed as a filter means no filter. "Newest first" orders by id, which grows with CreateTime.
-- A parameter shadows a column of the same name, so columns are qualified with their table.
CREATE TABLE Users (
    UserID VARCHAR(50) PRIMARY KEY,
    UserName VARCHAR(50) NOT NULL,
    UserMSN VARCHAR(100),
    UserEmail VARCHAR(100),
    UserProject VARCHAR(100),
    UserJobTitle VARCHAR(100),
    UserAccount VARCHAR(50) NOT NULL UNIQUE,
    PageClicks INT NOT NULL DEFAULT 0,
    CreateTime DATETIME NOT NULL DEFAULT NOW()
);
CREATE TABLE UserConfiguration (
    UserAccount VARCHAR(50) PRIMARY KEY,
    BlogTitle VARCHAR(100),
    BlogSubTitle VARCHAR(200),
    Announcement TEXT,
    CSS VARCHAR(100),
    HomepagePostsNumber SMALLINT NOT NULL DEFAULT 10,
    CategoryPostsNumber SMALLINT NOT NULL DEFAULT 10,
    LatestCommentsNumber SMALLINT NOT NULL DEFAULT 10,
    HotPostsNumber SMALLINT NOT NULL DEFAULT 10,
    HotCommentsNumber SMALLINT NOT NULL DEFAULT 10
);
CREATE TABLE BlogCategory (
    BlogCategoryID INT AUTO_INCREMENT PRIMARY KEY,
    BlogCategoryTitle VARCHAR(50) NOT NULL
);
INSERT INTO BlogCategory (BlogCategoryTitle) VALUES ('技术'), ('生活'), ('随笔');
CREATE TABLE PostCategory (
    PostCategoryID INT AUTO_INCREMENT PRIMARY KEY,
    UserAccount VARCHAR(50) NOT NULL,
    PostCategoryTitle VARCHAR(50) NOT NULL
);
CREATE TABLE Posts (
    PostID INT AUTO_INCREMENT PRIMARY KEY,
    UserAccount VARCHAR(50) NOT NULL,
    BlogCategoryID INT,
    PostCategoryID INT,
    Title VARCHAR(200) NOT NULL,
    Content TEXT,
    ShowToPublic BOOL NOT NULL,
    Comment BOOL NOT NULL,
    SetStick BOOL NOT NULL,
    Clicks INT NOT NULL DEFAULT 0,
    CreateTime DATETIME NOT NULL DEFAULT NOW()
);
CREATE TABLE Comments (
    CommentID INT AUTO_INCREMENT PRIMARY KEY,
    PostID INT NOT NULL,
    UserAccount VARCHAR(50) NOT NULL,
    Title VARCHAR(200),
    Content TEXT,
    CreateTime DATETIME NOT NULL DEFAULT NOW()
);
-- Each user's totals and score: the one rule that the rank list and GetMyStatisticInfo share.
CREATE VIEW UserStat AS
SELECT s.*, s.Posts * 10 + s.Comments * 5 + s.Clicks AS Score FROM (
    SELECT u.UserID, u.UserName, u.UserAccount,
        (SELECT COUNT(*) FROM Posts p WHERE p.UserAccount = u.UserAccount) AS Posts,
        (SELECT IFNULL(SUM(p.Clicks), 0) FROM Posts p WHERE p.UserAccount = u.UserAccount) AS Clicks,
        (SELECT COUNT(*) FROM Comments c JOIN Posts p ON p.PostID = c.PostID WHERE p.UserAccount = u.UserAccount) AS Comments
    FROM Users u) s;

DELIMITER //
CREATE PROCEDURE GetBlogCategoryList()
SELECT * FROM BlogCategory ORDER BY BlogCategory.BlogCategoryID //

CREATE PROCEDURE CreateUser(UserID VARCHAR(50), UserName VARCHAR(50), UserMSN VARCHAR(100), UserEmail VARCHAR(100),
    UserProject VARCHAR(100), UserJobTitle VARCHAR(100), UserAccount VARCHAR(50))
BEGIN
    INSERT INTO Users (UserID, UserName, UserMSN, UserEmail, UserProject, UserJobTitle, UserAccount)
    VALUES (UserID, UserName, UserMSN, UserEmail, UserProject, UserJobTitle, UserAccount);
    INSERT INTO UserConfiguration (UserAccount, BlogTitle) VALUES (UserAccount, UserName);
END //

CREATE PROCEDURE ModifyUser(UserID VARCHAR(50), UserName VARCHAR(50), UserMSN VARCHAR(100), UserEmail VARCHAR(100),
    UserProject VARCHAR(100), UserJobTitle VARCHAR(100))
UPDATE Users u SET u.UserName = UserName, u.UserMSN = UserMSN, u.UserEmail = UserEmail, u.UserProject = UserProject,
    u.UserJobTitle = UserJobTitle WHERE u.UserID = UserID //

CREATE PROCEDURE GetUserOriginalInfoByAccount(Account VARCHAR(50))
SELECT * FROM Users u WHERE u.UserAccount = Account //

CREATE PROCEDURE GetUserInfoByAccount(Account VARCHAR(50))
SELECT u.*, c.BlogTitle, c.BlogSubTitle FROM Users u JOIN UserConfiguration c ON c.UserAccount = u.UserAccount
WHERE u.UserAccount = Account //

CREATE PROCEDURE GetUserInfoByID(UserID VARCHAR(50))
SELECT u.*, c.BlogTitle, c.BlogSubTitle FROM Users u JOIN UserConfiguration c ON c.UserAccount = u.UserAccount
WHERE u.UserID = UserID //

CREATE PROCEDURE GetUserConfiguration(Account VARCHAR(50))
SELECT * FROM UserConfiguration c WHERE c.UserAccount = Account //

CREATE PROCEDURE ModifyUserConfiguration(Account VARCHAR(50), BlogTitle VARCHAR(100), BlogSubTitle VARCHAR(200),
    Announcement TEXT, CSS VARCHAR(100), HomepagePostsNumber SMALLINT, CategoryPostsNumber SMALLINT,
    LatestCommentsNumber SMALLINT, HotPostsNumber SMALLINT, HotCommentsNumber SMALLINT)
UPDATE UserConfiguration c SET c.BlogTitle = BlogTitle, c.BlogSubTitle = BlogSubTitle, c.Announcement = Announcement,
    c.CSS = CSS, c.HomepagePostsNumber = HomepagePostsNumber, c.CategoryPostsNumber = CategoryPostsNumber,
    c.LatestCommentsNumber = LatestCommentsNumber, c.HotPostsNumber = HotPostsNumber,
    c.HotCommentsNumber = HotCommentsNumber
WHERE c.UserAccount = Account //

CREATE PROCEDURE GetPostCategoryList(Account VARCHAR(50))
SELECT * FROM PostCategory c WHERE c.UserAccount = Account ORDER BY c.PostCategoryID //

CREATE PROCEDURE CreatePostCategory(Account VARCHAR(50), PostCategoryTitle VARCHAR(50))
INSERT INTO PostCategory (UserAccount, PostCategoryTitle) VALUES (Account, PostCategoryTitle) //

CREATE PROCEDURE ModifyPostCategory(PostCategoryID INT, PostCategoryTitle VARCHAR(50))
UPDATE PostCategory c SET c.PostCategoryTitle = PostCategoryTitle WHERE c.PostCategoryID = PostCategoryID //

CREATE PROCEDURE DeletePostCategory(PostCategoryID INT)
DELETE FROM PostCategory WHERE PostCategory.PostCategoryID = PostCategoryID //

-- The three flags come as strings, '1' or 'True' for yes, as SQL Server's bit takes them.
CREATE PROCEDURE CreatePost(Account VARCHAR(50), BlogCategoryID INT, PostCategoryID INT, Title VARCHAR(200),
    Content TEXT, ShowToPublic VARCHAR(5), Comment VARCHAR(5), SetStick VARCHAR(5))
INSERT INTO Posts (UserAccount, BlogCategoryID, PostCategoryID, Title, Content, ShowToPublic, Comment, SetStick)
VALUES (Account, BlogCategoryID, PostCategoryID, Title, Content, ShowToPublic IN ('1', 'True'), Comment IN ('1', 'True'),
    SetStick IN ('1', 'True')) //

CREATE PROCEDURE ModifyPost(BlogCategoryID INT, PostCategoryID INT, Title VARCHAR(200), Content TEXT,
    ShowToPublic VARCHAR(5), Comment VARCHAR(5), SetStick VARCHAR(5), PostID INT)
UPDATE Posts p SET p.BlogCategoryID = BlogCategoryID, p.PostCategoryID = PostCategoryID, p.Title = Title,
    p.Content = Content, p.ShowToPublic = ShowToPublic IN ('1', 'True'), p.Comment = Comment IN ('1', 'True'),
    p.SetStick = SetStick IN ('1', 'True')
WHERE p.PostID = PostID //

CREATE PROCEDURE DeletePost(PostID INT)
BEGIN
    DELETE FROM Comments WHERE Comments.PostID = PostID;
    DELETE FROM Posts WHERE Posts.PostID = PostID;
END //

CREATE PROCEDURE GetPostDetail(PostID INT)
SELECT * FROM Posts p WHERE p.PostID = PostID //

CREATE PROCEDURE GetPostList(Account VARCHAR(50), BlogCategoryID VARCHAR(11), PostCategoryID VARCHAR(11),
    Archive VARCHAR(7), Search VARCHAR(200))
SELECT * FROM Posts p
WHERE (Account = '' OR p.UserAccount = Account) AND (BlogCategoryID = '' OR p.BlogCategoryID = BlogCategoryID)
    AND (PostCategoryID = '' OR p.PostCategoryID = PostCategoryID)
    AND (Archive = '' OR DATE_FORMAT(p.CreateTime, '%Y-%m') = Archive)
    AND (Search = '' OR p.Title LIKE CONCAT('%', Search, '%') OR p.Content LIKE CONCAT('%', Search, '%'))
ORDER BY p.SetStick DESC, p.PostID DESC //

CREATE PROCEDURE GetPostArchive(Account VARCHAR(50))
SELECT DATE_FORMAT(p.CreateTime, '%Y-%m') AS Archive, COUNT(*) AS Posts FROM Posts p WHERE p.UserAccount = Account
GROUP BY Archive ORDER BY Archive DESC //

CREATE PROCEDURE CreateComment(PostID INT, Account VARCHAR(50), Title VARCHAR(200), Content TEXT)
INSERT INTO Comments (PostID, UserAccount, Title, Content) VALUES (PostID, Account, Title, Content) //

CREATE PROCEDURE GetPostComments(PostID INT)
SELECT * FROM Comments c WHERE c.PostID = PostID ORDER BY c.CommentID //

CREATE PROCEDURE GetLatestComments(Account VARCHAR(50), Records SMALLINT)
SELECT c.* FROM Comments c JOIN Posts p ON p.PostID = c.PostID WHERE p.UserAccount = Account
ORDER BY c.CommentID DESC LIMIT Records //

CREATE PROCEDURE PostClick(PostID INT)
UPDATE Posts p SET p.Clicks = p.Clicks + 1 WHERE p.PostID = PostID //

CREATE PROCEDURE PageClick(UserID VARCHAR(50))
UPDATE Users u SET u.PageClicks = u.PageClicks + 1 WHERE u.UserID = UserID //

CREATE PROCEDURE GetHotClickPostsList(Account VARCHAR(50), Records SMALLINT)
SELECT * FROM Posts p WHERE p.UserAccount = Account ORDER BY p.Clicks DESC, p.PostID DESC LIMIT Records //

CREATE PROCEDURE GetHotCommentsPostsList(Account VARCHAR(50), Records SMALLINT)
SELECT p.*, COUNT(c.CommentID) AS Comments FROM Posts p LEFT JOIN Comments c ON c.PostID = p.PostID
WHERE p.UserAccount = Account GROUP BY p.PostID ORDER BY Comments DESC, p.PostID DESC LIMIT Records //

CREATE PROCEDURE GetHotPostsList(Records SMALLINT)
SELECT * FROM Posts p ORDER BY p.Clicks DESC, p.PostID DESC LIMIT Records //

CREATE PROCEDURE GetLatestPostsList(Records SMALLINT)
SELECT * FROM Posts p ORDER BY p.PostID DESC LIMIT Records //

CREATE PROCEDURE GetLatestUpdatedBloggerList(Records SMALLINT)
SELECT u.*, MAX(p.CreateTime) AS LatestPostTime FROM Users u JOIN Posts p ON p.UserAccount = u.UserAccount
GROUP BY u.UserID ORDER BY MAX(p.PostID) DESC LIMIT Records //

CREATE PROCEDURE GetUserRankList(Records SMALLINT)
SELECT * FROM UserStat s ORDER BY s.Score DESC, s.UserAccount LIMIT Records //

CREATE PROCEDURE GetStatisticInfo(OUT Bloggers INT, OUT Posts INT, OUT Comments INT, OUT Clicks INT)
SELECT (SELECT COUNT(*) FROM Users), (SELECT COUNT(*) FROM Posts), (SELECT COUNT(*) FROM Comments),
    (SELECT IFNULL(SUM(p.Clicks), 0) FROM Posts p)
INTO Bloggers, Posts, Comments, Clicks //

-- Rank is the blog's place in GetUserRankList's order.
CREATE PROCEDURE GetMyStatisticInfo(OUT Score INT, OUT `Rank` INT, OUT Posts INT, OUT Clicks INT, OUT Comments INT,
    Account VARCHAR(50))
SELECT s.Score, s.Posts, s.Clicks, s.Comments, 1 + (SELECT COUNT(*) FROM UserStat o
        WHERE o.Score > s.Score OR o.Score = s.Score AND o.UserAccount < s.UserAccount)
INTO Score, Posts, Clicks, Comments, `Rank` FROM UserStat s WHERE s.UserAccount = Account //
DELIMITER ;
