/*
 * Resolves IUserInfo from the shared container, loads user data, prints the first four columns of
 * the first row, then waits for input.
 */
namespace IOCDayTwo
{
    using System;
    
    class Program
    {
        static void Main(string[] args)
        {
            IUserInfo userInfo = CastleContainer.Instance.Resolve<IUserInfo>();
            System.Data.DataSet ds = userInfo.GetUserInfo();
            // Throws if the first table has no rows or fewer than four columns.
            Console.Write(ds.Tables[0].Rows[0][0].ToString() + " ");
            Console.Write(ds.Tables[0].Rows[0][1].ToString() + " ");
            Console.Write(ds.Tables[0].Rows[0][2].ToString() + " ");
            Console.Write(ds.Tables[0].Rows[0][3].ToString());
            Console.Read();
        }
    }
}
