/*
 * Integration tests for BLOGDAL.DataAccess against one shared database. xUnit builds a new
 * instance for each test, so each test gets its own DataAccess and a fresh blogger with a random
 * account. Rows from other tests and earlier runs therefore sit in other blogs. Site-wide checks
 * read a baseline first, or check only order and size.
 */
using System;
using System.Data;
using System.Linq;
using BLOGDAL;
using Xunit;

// The tests share one database, and the statistics test counts what it adds, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataAccessTests
{
    private readonly DataAccess da = new DataAccess();
    private readonly string account;

    public DataAccessTests()
    {
        account = CreateUser("张三");
    }

    private string UserID => "id-" + account;

    private string CreateUser(string name)
    {
        // An account is "u" plus the first 16 hex digits of a new GUID, 17 characters in all, so
        // accounts differ across tests and runs.
        string newAccount = "u" + Guid.NewGuid().ToString("N").Substring(0, 16);
        da.CreateUser("id-" + newAccount, name, "msn", "mail", "project", "job", newAccount);
        return newAccount;
    }

    /// <summary>
    /// Creates a post of type "1" in category "0" that is not stuck, then finds its ID by searching
    /// for the title; the title must be unique in the blog, or row 0 may be another post.
    /// </summary>
    private string Post(string postAccount, string title)
    {
        da.CreatePost(postAccount, "1", "0", title, "内容", "1", "1", "0");
        return da.GetPostList(postAccount, "", "", "", title).Rows[0]["PostID"].ToString();
    }

    private static string[] Column(DataTable table, string name) =>
        table.Rows.Cast<DataRow>().Select(row => row[name].ToString()).ToArray();

    private static string[] Titles(DataTable table) => Column(table, "Title");

    [Fact]
    public void BlogCategoriesAreSeeded()
    {
        Assert.Equal(new[] { "技术", "生活", "随笔" }, Column(da.GetBlogCategoryList(), "BlogCategoryTitle"));
    }

    [Fact]
    public void UserIsReadBackAndModified()
    {
        // The first seven columns of the raw user row follow CreateUser's argument order, with the
        // ID first and the account last.
        Assert.Equal(new object[] { UserID, "张三", "msn", "mail", "project", "job", account },
            da.GetUserOriginalInfoByAccount(account).ItemArray.Take(7));
        Assert.Equal(UserID, da.GetUserInfoByAccount(account)["UserID"]);
        Assert.Equal(account, da.GetUserInfoByID(UserID)["UserAccount"]);

        Assert.True(da.ModifyUser(UserID, "李四", "msn2", "mail2", "project2", "job2"));
        Assert.Equal(new object[] { "李四", "msn2", "mail2", "project2", "job2" },
            da.GetUserInfoByID(UserID).ItemArray.Skip(1).Take(5));
    }

    [Fact]
    public void UnknownUserIsNullAndNotModified()
    {
        // An unknown account gives null rather than an empty row, and ModifyUser returns false
        // when no user has the ID.
        Assert.Null(da.GetUserInfoByAccount("no" + account));
        Assert.False(da.ModifyUser("no" + UserID, "李四", "msn2", "mail2", "project2", "job2"));
    }

    [Fact]
    public void ConfigurationHasDefaultsAndIsModified()
    {
        // Before any change, the title column holds the user's name, the next three columns are
        // null and the five numeric settings default to 10, read back as short.
        Assert.Equal(new object[] { account, "张三", DBNull.Value, DBNull.Value, DBNull.Value, (short)10, (short)10, (short)10, (short)10, (short)10 },
            da.GetUserConfiguration(account).ItemArray);

        Assert.True(da.ModifyUserConfiguration(account, "标题", "副标题", "公告", "blue.css", "7", "8", "9", "5", "6"));
        Assert.Equal(new object[] { account, "标题", "副标题", "公告", "blue.css", (short)7, (short)8, (short)9, (short)5, (short)6 },
            da.GetUserConfiguration(account).ItemArray);
    }

    [Fact]
    public void PostCategoriesAreCreatedRenamedAndDeleted()
    {
        Assert.True(da.CreatePostCategory("旧", account));
        Assert.True(da.CreatePostCategory("删", account));
        string[] ids = Column(da.GetPostCategoryList(account), "PostCategoryID");

        Assert.True(da.ModifyPostCategory("新", ids[0]));
        Assert.True(da.DeletePostCategory(ids[1]));
        Assert.Equal(new[] { "新" }, Column(da.GetPostCategoryList(account), "PostCategoryTitle"));
    }

    [Fact]
    public void PostIsCreatedModifiedAndDeleted()
    {
        string postID = Post(account, "标题");
        // Skip(1) drops PostID; the "1"/"0" strings passed to CreatePost come back as int for type
        // and category and as bool for the flags.
        Assert.Equal(new object[] { account, 1, 0, "标题", "内容", true, true, false },
            da.GetPostDetail(postID).ItemArray.Skip(1).Take(8));

        // Here the fields come first and the post ID last, and "False"/"True" are accepted for
        // flags as well as "0"/"1".
        Assert.True(da.ModifyPost("2", "3", "新标题", "新内容", "False", "0", "True", postID));
        Assert.Equal(new object[] { account, 2, 3, "新标题", "新内容", false, false, true },
            da.GetPostDetail(postID).ItemArray.Skip(1).Take(8));

        Assert.True(da.DeletePost(postID));
        Assert.Null(da.GetPostDetail(postID));
    }

    [Fact]
    public void PostListFiltersAndPutsStuckPostFirst()
    {
        da.CreatePostCategory("类", account);
        string categoryID = Column(da.GetPostCategoryList(account), "PostCategoryID")[0];
        da.CreatePost(account, "2", categoryID, "置顶", "甲", "1", "1", "1");
        da.CreatePost(account, "1", "0", "普通 needle", "乙", "1", "1", "0");
        da.CreatePost(account, "1", "0", "最新", "丙 needle", "1", "1", "0");
        string other = CreateUser("王五");
        Post(other, "别人的");

        // The stuck post leads although it is the oldest, and the rest follow newest first.
        Assert.Equal(new[] { "置顶", "最新", "普通 needle" }, Titles(da.GetPostList(account, "", "", "", "")));
        Assert.Equal(new[] { "置顶" }, Titles(da.GetPostList(account, "2", "", "", "")));
        Assert.Equal(new[] { "置顶" }, Titles(da.GetPostList(account, "", categoryID, "", "")));
        // Search also matches content: "最新" holds the word only in its content.
        Assert.Equal(new[] { "最新", "普通 needle" }, Titles(da.GetPostList(account, "", "", "", "needle")));
        Assert.Empty(da.GetPostList(account, "", "", "1999-01", "").Rows);
        Assert.Contains(other, Column(da.GetPostList("", "", "", "", ""), "UserAccount"));
        Assert.Contains(account, Column(da.GetPostList("", "", "", "", ""), "UserAccount"));

        DataTable archive = da.GetPostArchiveList(account);
        // All three posts fall in one archive row, and feeding its Archive value back as the month
        // filter selects them again.
        Assert.Equal(new[] { "3" }, Column(archive, "Posts"));
        Assert.Equal(3, da.GetPostList(account, "", "", archive.Rows[0]["Archive"].ToString(), "").Rows.Count);
    }

    [Fact]
    public void CommentsComeOldestFirstAndLatestPerBlog()
    {
        string postID = Post(account, "帖");
        foreach (string title in new[] { "一", "二", "三" })
            da.CreateComment(postID, "reader", title, "评论");
        da.CreateComment(Post(CreateUser("王五"), "别人的"), "reader", "外", "评论");

        Assert.Equal(new[] { "一", "二", "三" }, Titles(da.GetPostComments(postID)));
        // Newest first, cut to the count given and limited to this blog, so "外" is absent.
        Assert.Equal(new[] { "三", "二" }, Titles(da.GetLatestComments(account, 2)));

        da.DeletePost(postID);
        // Deleting a post also removes its comments.
        Assert.Empty(da.GetPostComments(postID).Rows);
    }

    [Fact]
    public void ClicksAreCountedAndBlogHotListsOrderByThem()
    {
        string first = Post(account, "一"), second = Post(account, "二"), third = Post(account, "三");
        da.PostClick(second);
        da.PostClick(second);
        da.PostClick(third);
        da.PageClick(UserID);
        da.CreateComment(first, "reader", "评", "评论");
        da.CreateComment(first, "reader", "评", "评论");
        da.CreateComment(third, "reader", "评", "评论");

        Assert.Equal(2, da.GetPostDetail(second)["Clicks"]);
        Assert.Equal(1, da.GetUserInfoByID(UserID)["PageClicks"]);
        // Clicks, two on "二" and one on "三", set this order; comment counts, two on "一" and one on
        // "三", set the next.
        Assert.Equal(new[] { "二", "三" }, Titles(da.GetHotClickPostsList(account, 2)));
        Assert.Equal(new[] { "一", "三" }, Titles(da.GetHotCommentsPostsList(account, 2)));
    }

    [Fact]
    public void SiteWideListsOrderAsNamed()
    {
        string other = CreateUser("王五");
        string older = Post(other, "旧");
        string newer = Post(account, "新");
        // Reads the top click count site-wide, or 0 if there are no posts, and clicks one more
        // time than that, so the older post leads strictly: a top of 5 gives it 6 clicks.
        int topClicks = Column(da.GetHotPostsList(1), "Clicks").Select(int.Parse).DefaultIfEmpty(0).First();
        for (int i = 0; i <= topClicks; i++)
            da.PostClick(older);

        string[] hot = Column(da.GetHotPostsList(2), "PostID");
        Assert.Equal(older, hot[0]);
        Assert.Equal(2, hot.Length);
        Assert.Equal(new[] { newer, older }, Column(da.GetLatestPostsList(2), "PostID"));
        // The newer post was made by this account, so it heads both the latest posts and the
        // latest updated bloggers.
        Assert.Equal(new[] { account, other }, Column(da.GetLatestUpdatedBloggerList(2), "UserAccount"));
        int[] scores = Column(da.GetUserRankList(3), "Score").Select(int.Parse).ToArray();
        Assert.Equal(scores.OrderByDescending(score => score), scores);
        Assert.Equal(3, scores.Length);
    }

    [Fact]
    public void StatisticsCountWhatIsAdded()
    {
        int bloggers = 0, posts = 0, comments = 0, clicks = 0;
        da.GetStatisticInfo(ref bloggers, ref posts, ref comments, ref clicks);
        int[] before = { bloggers, posts, comments, clicks };
        CreateUser("王五");
        string postID = Post(account, "帖");
        da.CreateComment(postID, "reader", "评", "评论");
        da.PostClick(postID);
        da.PostClick(postID);
        da.GetStatisticInfo(ref bloggers, ref posts, ref comments, ref clicks);
        // Each site counter grows by one for the user, post and comment added here, and the click
        // counter by two.
        Assert.Equal(new[] { before[0] + 1, before[1] + 1, before[2] + 1, before[3] + 2 }, new[] { bloggers, posts, comments, clicks });

        int score = 0, rank = 0, myPosts = 0, myClicks = 0, myComments = 0;
        da.GetMyStatisticInfo(ref score, ref rank, ref myPosts, ref myClicks, ref myComments, account);
        // The expected score of 17 is 10 for the one post, 2 for the two clicks and 5 for the one
        // comment.
        Assert.Equal(new[] { 1, 2, 1, 10 + 2 + 5 }, new[] { myPosts, myClicks, myComments, score });
        // Rank is 1-based, so row rank - 1 of a list that long must hold this blogger with the
        // same score.
        DataRow ranked = da.GetUserRankList(rank).Rows[rank - 1];
        Assert.Equal(new[] { account, score.ToString() }, new[] { ranked["UserAccount"].ToString(), ranked["Score"].ToString() });
    }
}
