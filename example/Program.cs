/*
 * Seeds a demo blog through DataAccess with a user, a post category, two posts, one comment and
 * one click. It then prints that blog's post list and the site-wide totals, and finally writes
 * SimplestControl's HTML to the console.
 */
using System;
using System.Data;
using System.Web.UI;
using BLOGDAL;

class Program
{
    static void Main()
    {
        // Under Mono, rendering a control swaps in ASP.NET's configuration, after which App.config's appSettings
        // are no longer read, so the blog session comes before the control.
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        DataAccess da = new DataAccess();
        da.CreateUser("id-demo", "示例", "demo@msn", "demo@example.com", "Back end", "developer", "demo");
        da.CreatePostCategory("笔记", "demo");
        // CreatePostCategory only reports success, so the new category's ID is read back from the
        // first row of the blog's category list.
        string categoryID = da.GetPostCategoryList("demo").Rows[0]["PostCategoryID"].ToString();
        da.CreatePost("demo", "1", categoryID, "第一篇", "你好", "1", "1", "0");
        da.CreatePost("demo", "1", categoryID, "置顶", "欢迎", "1", "1", "1");
        // The title goes in the last, search argument; the three empty strings leave type,
        // category and month unfiltered.
        string postID = da.GetPostList("demo", "", "", "", "第一篇").Rows[0]["PostID"].ToString();
        da.CreateComment(postID, "reader", "好文", "谢谢");
        da.PostClick(postID);

        Console.WriteLine("Posts of blog demo:");
        foreach (DataRow post in da.GetPostList("demo", "", "", "", "").Rows)
            Console.WriteLine("  {0} {1} (clicks {2})", post["PostID"], post["Title"], post["Clicks"]);
        int bloggers = 0, posts = 0, comments = 0, clicks = 0;
        da.GetStatisticInfo(ref bloggers, ref posts, ref comments, ref clicks);
        Console.WriteLine("Site: {0} bloggers, {1} posts, {2} comments, {3} clicks", bloggers, posts, comments, clicks);

        Console.WriteLine("SimplestControl:");
        new SimplestControl.SimplestControl { ID = "name" }.RenderControl(new HtmlTextWriter(Console.Out));
        Console.WriteLine();
    }
}
