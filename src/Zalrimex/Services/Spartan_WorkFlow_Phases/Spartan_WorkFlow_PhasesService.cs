namespace Zalrimex.Services.Spartan_WorkFlow_Phases
{
    public interface ISpartan_WorkFlow_PhasesService
    {
    }

    public class Spartan_WorkFlow_PhasesService : ISpartan_WorkFlow_PhasesService
    {
    }
}
