namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Odpowiedź na liście kontrolnej maszyny
    /// </summary>
    public class MachineControlListAnswer : GenericModel
    {
    }
}
