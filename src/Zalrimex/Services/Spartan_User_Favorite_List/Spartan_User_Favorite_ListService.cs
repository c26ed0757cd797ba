namespace Zalrimex.Services.Spartan_User_Favorite_List
{
    public interface ISpartan_User_Favorite_ListService
    {
    }

    public class Spartan_User_Favorite_ListService : ISpartan_User_Favorite_ListService
    {
    }
}
