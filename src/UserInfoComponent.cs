/*
 * Implements IUserInfo by querying SQL Server with the appSettings connection string, returning
 * every UserInfo row in a DataSet.
 */
namespace IOCDayTwo
{
    using System.Data.SqlClient;
    using System.Data;

    public class UserInfoComponent : IUserInfo
    {
        public  DataSet GetUserInfo()
        {
            string cmdString = "Select * from UserInfo";
            // If the ConnectionString key is absent, ToString on null throws
            // NullReferenceException.
            SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].ToString());
            SqlDataAdapter da = new SqlDataAdapter(cmdString, conn);
            DataSet ds = new DataSet();
            // Fill opens the closed connection itself and closes it again afterwards.
            da.Fill(ds);
            return ds;
        }
        public UserInfoComponent()
        {

        }
    }
}
