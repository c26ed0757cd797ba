namespace Zalrimex.Services.Spartan_WorkFlow_Matrix_of_States
{
    public interface ISpartan_WorkFlow_Matrix_of_StatesService
    {
    }

    public class Spartan_WorkFlow_Matrix_of_StatesService : ISpartan_WorkFlow_Matrix_of_StatesService
    {
    }
}
