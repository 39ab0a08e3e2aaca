namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Maszyna powiązana z maszyną
    /// </summary>
    public class MachineToMachine : GenericModel
    {
    }
}
