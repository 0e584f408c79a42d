/*
 * Wraps a set of SQL Server stored procedures so that each one is a single method, and callers get
 * blog, post, comment, user and statistics data back as a DataTable, DataRow, bool or ref
 * integers. Every public method first calls GetDb to build a database object from the "conn"
 * application setting. It then creates a stored-procedure command, binds its inputs by name and
 * runs it. Read methods use ExecuteDataSet and return the first result table or its first row.
 * Write methods use ExecuteNonQuery, and the two statistics methods read output parameters after
 * the command has run. Nothing is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;

namespace BLOGDAL
{
    /// <summary>
    /// Holds no fields, and each method builds its own database object and command, so an instance
    /// carries nothing from one call to the next. No method catches exceptions, so any database
    /// failure reaches the caller unchanged.
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Reads the connection string from the appSettings key "conn" on every call and wraps it
        /// in a new SqlDatabase, with nothing cached in this class. Every query depends on that one
        /// key.
        /// </summary>
        private SqlDatabase GetDb()
        {
            SqlDatabase db = new SqlDatabase(ConfigurationManager.AppSettings["conn"]);
            return db;
        }
        /// <summary>
        /// Takes no inputs and returns the first result set of the procedure. The DataSet and
        /// DataTable created at the start are replaced by the executed results, so those empty
        /// instances never reach the caller.
        /// </summary>
        public DataTable GetBlogCategoryList()
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetBlogCategoryList");
            ds = db.ExecuteDataSet(dbCommand);
            // Tables[0] throws IndexOutOfRangeException when the procedure returns no result set
            // at all. A result set with zero rows is returned as an empty table, not as null.
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// The account goes in as a string parameter named Account, and the first result table
        /// comes back, possibly with zero rows.
        /// </summary>
        public DataTable GetPostCategoryList(string sAccount)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetPostCategoryList");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// The procedure called here is GetPostArchive, a name that differs from the method's own
        /// name.
        /// </summary>
        public DataTable GetPostArchiveList(string sAccount)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetPostArchive");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// iRecords is bound as Int16, so it must fit -32768 to 32767 when the command runs. For
        /// example, 40000 cannot be converted and the call fails with an exception instead of
        /// reaching the procedure clipped.
        /// </summary>
        public DataTable GetHotPostsList(int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetHotPostsList");
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Has the same shape as GetHotPostsList: one Int16 Records input and the first result
        /// table back.
        /// </summary>
        public DataTable GetLatestPostsList(int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetLatestPostsList");
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Uses the same Int16 Records input as the other top-N list methods, so the same range
        /// limit applies.
        /// </summary>
        public DataTable GetLatestUpdatedBloggerList(int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetLatestUpdatedBloggerList");
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        public DataTable GetUserRankList(int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetUserRankList");
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Returns only the first row of the first result set, so any further rows are dropped. It
        /// returns null when that table has no rows, so callers must test for null before reading
        /// columns.
        /// </summary>
        public DataRow GetUserOriginalInfoByAccount(string sAccount)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetUserOriginalInfoByAccount");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            // The Rows.Count test is what turns an account with no matching row into a null
            // return.
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }
        /// <summary>
        /// Has the same single-row lookup shape as GetUserOriginalInfoByAccount, keyed on the
        /// account string, but it calls the GetUserInfoByAccount procedure.
        /// </summary>
        public DataRow GetUserInfoByAccount(string sAccount)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetUserInfoByAccount");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }
        /// <summary>
        /// Keys on the user ID, passed as a string, instead of the account. A missing match yields
        /// null.
        /// </summary>
        public DataRow GetUserInfoByID(string sUserID)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetUserInfoByID");
            db.AddInParameter(dbCommand, "UserID", DbType.String, sUserID);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }
        /// <summary>
        /// Returns true whenever ExecuteNonQuery completes, whatever row count it reports, so a
        /// failed insert reaches the caller as an exception rather than as false. sAccount is bound
        /// to the parameter named UserAccount, while other methods use the name Account.
        /// </summary>
        public bool CreateUser(string sUserID, string sUserName, string sUserMSN, string sUserEmail, string sUserProject, string sUserJobTitle, string sAccount)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("CreateUser");
            db.AddInParameter(dbCommand, "UserID", DbType.String, sUserID);
            db.AddInParameter(dbCommand, "UserName", DbType.String, sUserName);
            db.AddInParameter(dbCommand, "UserMSN", DbType.String, sUserMSN);
            db.AddInParameter(dbCommand, "UserEmail", DbType.String, sUserEmail);
            db.AddInParameter(dbCommand, "UserProject", DbType.String, sUserProject);
            db.AddInParameter(dbCommand, "UserJobTitle", DbType.String, sUserJobTitle);
            db.AddInParameter(dbCommand, "UserAccount", DbType.String, sAccount);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Returns true only when exactly one affected row is reported: a count of 1 gives true,
        /// while 0 or 2 give false. The account is not among the inputs, so this method cannot
        /// change it.
        /// </summary>
        public bool ModifyUser(string sUserID, string sUserName, string sUserMSN, string sUserEmail, string sUserProject, string sUserJobTitle)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("ModifyUser");
            db.AddInParameter(dbCommand, "UserID", DbType.String, sUserID);
            db.AddInParameter(dbCommand, "UserName", DbType.String, sUserName);
            db.AddInParameter(dbCommand, "UserMSN", DbType.String, sUserMSN);
            db.AddInParameter(dbCommand, "UserEmail", DbType.String, sUserEmail);
            db.AddInParameter(dbCommand, "UserProject", DbType.String, sUserProject);
            db.AddInParameter(dbCommand, "UserJobTitle", DbType.String, sUserJobTitle);            
            return db.ExecuteNonQuery(dbCommand) == 1 ? true : false;
        }
        /// <summary>
        /// Reads the settings row for one account and returns null when the procedure yields no
        /// row.
        /// </summary>
        public DataRow GetUserConfiguration(string sAccount)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetUserConfiguration");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }
        /// <summary>
        /// The five count arguments arrive as strings but are bound as Int16, so each must parse as
        /// a whole number between -32768 and 32767 when the command runs. For example, "10" works,
        /// while "ten" or "" makes the whole call throw before any update happens. The result is
        /// true only for exactly one affected row.
        /// </summary>
        public bool ModifyUserConfiguration(string sAccount, string sBlogTitle, string sBlogSubTitle, string sAnnouncement, string sCSS, string sHomepagePostsNumber, string sCategoryPostsNumber, string sLatestCommentsNumber, string sHotPostsNumber, string sHotCommentsNumber)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("ModifyUserConfiguration");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "BlogTitle", DbType.String, sBlogTitle);
            db.AddInParameter(dbCommand, "BlogSubTitle", DbType.String, sBlogSubTitle);
            db.AddInParameter(dbCommand, "Announcement", DbType.String, sAnnouncement);
            db.AddInParameter(dbCommand, "CSS", DbType.String, sCSS);
            db.AddInParameter(dbCommand, "HomepagePostsNumber", DbType.Int16, sHomepagePostsNumber);
            db.AddInParameter(dbCommand, "CategoryPostsNumber", DbType.Int16, sCategoryPostsNumber);
            db.AddInParameter(dbCommand, "LatestCommentsNumber", DbType.Int16, sLatestCommentsNumber);
            db.AddInParameter(dbCommand, "HotPostsNumber", DbType.Int16, sHotPostsNumber);
            db.AddInParameter(dbCommand, "HotCommentsNumber", DbType.Int16, sHotCommentsNumber);
            return db.ExecuteNonQuery(dbCommand) == 1 ? true : false;
        }
        /// <summary>
        /// Inputs are bound by name, so adding Account before PostCategoryTitle does not have to
        /// match the order the procedure declares. The result is true only when exactly one row is
        /// reported affected.
        /// </summary>
        public bool CreatePostCategory(string sPostCategoryTitle,string sAccount)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("CreatePostCategory");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "PostCategoryTitle", DbType.String, sPostCategoryTitle);
            return db.ExecuteNonQuery(dbCommand) == 1 ? true : false;
        }
        /// <summary>
        /// Identifies the category by its ID, passed as a string, and uses the same exactly-one-row
        /// rule to decide the result.
        /// </summary>
        public bool ModifyPostCategory(string sPostCategoryTitle, string sPostCategoryID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("ModifyPostCategory");
            db.AddInParameter(dbCommand, "PostCategoryID", DbType.String, sPostCategoryID);
            db.AddInParameter(dbCommand, "PostCategoryTitle", DbType.String, sPostCategoryTitle);
            return db.ExecuteNonQuery(dbCommand) == 1 ? true : false;
        }
        /// <summary>
        /// Returns true whenever no exception occurs, even if no row matched the ID. It does not
        /// look at the affected row count the way ModifyPostCategory does.
        /// </summary>
        public bool DeletePostCategory(string sPostCategoryID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("DeletePostCategory");
            db.AddInParameter(dbCommand, "PostCategoryID", DbType.String, sPostCategoryID);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Binds all eight values as strings, including the ShowToPublic, Comment and SetStick
        /// flags, so the caller's encoding of those flags is passed through unchanged. The result
        /// is true once ExecuteNonQuery returns, and failures arrive as exceptions.
        /// </summary>
        public bool CreatePost(string sAccount, string sBlogCategoryID, string sPostCategoryID,
            string sTitle, string sContent,string sShowToPublic, string sComment, string sSetStick)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("CreatePost");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "BlogCategoryID", DbType.String, sBlogCategoryID);
            db.AddInParameter(dbCommand, "PostCategoryID", DbType.String, sPostCategoryID);
            db.AddInParameter(dbCommand, "Title", DbType.String, sTitle);
            db.AddInParameter(dbCommand, "Content", DbType.String, sContent);
            db.AddInParameter(dbCommand, "ShowToPublic", DbType.String, sShowToPublic);
            db.AddInParameter(dbCommand, "Comment", DbType.String, sComment);            
            db.AddInParameter(dbCommand, "SetStick", DbType.String, sSetStick);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Passes all five filter values to the procedure unchanged as strings, including empty or
        /// null ones, and returns its first result table.
        /// </summary>
        public DataTable GetPostList(string sAccount, string sBlogCategoryID, string sPostCategoryID, string sArchive, string sSearch)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetPostList");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "BlogCategoryID", DbType.String, sBlogCategoryID);
            db.AddInParameter(dbCommand, "PostCategoryID", DbType.String, sPostCategoryID);
            db.AddInParameter(dbCommand, "Archive", DbType.String, sArchive);
            db.AddInParameter(dbCommand, "Search", DbType.String, sSearch);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Returns the first row of the post lookup, or null when the ID matches nothing.
        /// </summary>
        public DataRow GetPostDetail(string sPostID)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetPostDetail");
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }
        /// <summary>
        /// PostID is added last, but binding is by name, so its position does not matter. No
        /// account is passed, so this call carries no owner value. The result is true only for
        /// exactly one affected row.
        /// </summary>
        public bool ModifyPost(string sBlogCategoryID, string sPostCategoryID, string sTitle, string sContent, string sShowToPublic, string sComment, string sSetStick, string sPostID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("ModifyPost");
            db.AddInParameter(dbCommand, "BlogCategoryID", DbType.String, sBlogCategoryID);
            db.AddInParameter(dbCommand, "PostCategoryID", DbType.String, sPostCategoryID);
            db.AddInParameter(dbCommand, "Title", DbType.String, sTitle);
            db.AddInParameter(dbCommand, "Content", DbType.String, sContent);
            db.AddInParameter(dbCommand, "ShowToPublic", DbType.String, sShowToPublic);
            db.AddInParameter(dbCommand, "Comment", DbType.String, sComment);
            db.AddInParameter(dbCommand, "SetStick", DbType.String, sSetStick);            
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            return db.ExecuteNonQuery(dbCommand) == 1 ? true : false;
        }
        /// <summary>
        /// Returns its results through the four ref arguments rather than a return value, so
        /// whatever the caller passes in is overwritten. Each value is an Int32 output parameter of
        /// size 4, and the values are read only after ExecuteNonQuery has run, because output
        /// values are set by running the command.
        /// </summary>
        public void GetStatisticInfo(ref int iBloggers, ref int iPosts, ref int iComments, ref int iClick)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("GetStatisticInfo");
            db.AddOutParameter(dbCommand, "Bloggers", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Posts", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Comments", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Clicks", DbType.Int32, 4);
            db.ExecuteNonQuery(dbCommand);
            // Convert.ToInt32 throws InvalidCastException if an output comes back as NULL. If that
            // happens partway through, the arguments assigned before it keep their new values and
            // the later ones keep the caller's values.
            iBloggers = Convert.ToInt32(db.GetParameterValue(dbCommand, "Bloggers"));
            iPosts = Convert.ToInt32(db.GetParameterValue(dbCommand, "Posts")); 
            iComments = Convert.ToInt32(db.GetParameterValue(dbCommand, "Comments"));
            iClick = Convert.ToInt32(db.GetParameterValue(dbCommand, "Clicks"));
        }
        /// <summary>
        /// Returns true whenever the call completes, however many rows were removed.
        /// </summary>
        public bool DeletePost(string sPostID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("DeletePost");
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Passes both the account and an Int16 Records count, so Records must fit the Int16 range
        /// here too.
        /// </summary>
        public DataTable GetLatestComments(string sAccount, int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetLatestComments");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Same inputs and result shape as GetLatestComments, but it calls GetHotCommentsPostsList.
        /// </summary>
        public DataTable GetHotCommentsPostsList(string sAccount, int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetHotCommentsPostsList");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Same inputs and result shape as GetHotCommentsPostsList, but it calls
        /// GetHotClickPostsList.
        /// </summary>
        public DataTable GetHotClickPostsList(string sAccount, int iRecords)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetHotClickPostsList");
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "Records", DbType.Int16, iRecords);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Returns true whenever no exception is thrown and ignores the affected row count.
        /// </summary>
        public bool PostClick(string sPostID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("PostClick");
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Keys on the user ID, not the account. As in PostClick, the result is true whenever the
        /// call completes.
        /// </summary>
        public bool PageClick(string sUserID)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("PageClick");
            db.AddInParameter(dbCommand, "UserID", DbType.String, sUserID);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// A post with no comments comes back as an empty table, not as null.
        /// </summary>
        public DataTable GetPostComments(string sPostID)
        {
            SqlDatabase db = GetDb();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DbCommand dbCommand = db.GetStoredProcCommand("GetPostComments");
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            ds = db.ExecuteDataSet(dbCommand);
            dt = ds.Tables[0];
            if (dt != null)
                return dt;
            return null;
        }
        /// <summary>
        /// Binds PostID, Account, Title and Content as strings. The result is true whenever
        /// ExecuteNonQuery returns, and failures arrive as exceptions.
        /// </summary>
        public bool CreateComment(string sPostID, string sAccount, string sTitle, string sContent)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("CreateComment");
            db.AddInParameter(dbCommand, "PostID", DbType.String, sPostID);
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.AddInParameter(dbCommand, "Title", DbType.String, sTitle);
            db.AddInParameter(dbCommand, "Content", DbType.String, sContent);
            db.ExecuteNonQuery(dbCommand);
            return true;
        }
        /// <summary>
        /// Returns five counts through ref arguments, like GetStatisticInfo, but this method also
        /// takes the account as an input. That input is added after the outputs, which is harmless
        /// because SqlClient binds stored-procedure parameters by name.
        /// </summary>
        public void GetMyStatisticInfo(ref int iScore, ref int iRank, ref int iPosts, ref int iClicks,ref int iComments, string sAccount)
        {
            SqlDatabase db = GetDb();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMyStatisticInfo");
            db.AddOutParameter(dbCommand, "Score", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Rank", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Posts", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Clicks", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "Comments", DbType.Int32, 4);
            db.AddInParameter(dbCommand, "Account", DbType.String, sAccount);
            db.ExecuteNonQuery(dbCommand);
            // Reads the outputs in the order Score, Rank, Posts, Clicks, Comments. If one is NULL,
            // Convert.ToInt32 throws, so the arguments before it are already set and the later
            // ones keep the caller's values.
            iScore = Convert.ToInt32(db.GetParameterValue(dbCommand, "Score"));
            iRank = Convert.ToInt32(db.GetParameterValue(dbCommand, "Rank"));
            iPosts = Convert.ToInt32(db.GetParameterValue(dbCommand, "Posts"));
            iClicks = Convert.ToInt32(db.GetParameterValue(dbCommand, "Clicks"));
            iComments = Convert.ToInt32(db.GetParameterValue(dbCommand, "Comments"));
        }
    }
}
