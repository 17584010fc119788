/*
 * Contract the container resolves to fetch user records as a DataSet.
 */
namespace IOCDayTwo
{
    using System.Data;

    public interface IUserInfo
    {
        DataSet GetUserInfo();
    }
}
