namespace Zalrimex.Services.Spartan_User_Favorite_Object
{
    public interface ISpartan_User_Favorite_ObjectService
    {
    }

    public class Spartan_User_Favorite_ObjectService : ISpartan_User_Favorite_ObjectService
    {
    }
}
