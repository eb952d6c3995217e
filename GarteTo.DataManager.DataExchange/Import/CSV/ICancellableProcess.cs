/*
 * Exposes a settable flag through which a process can be asked to stop.
 */
namespace GarteTo.DataManager.DataExchange.Import.CSV
{
    public interface ICancellableProcess
    {
        bool CancelProcess { get; set; }
    }
}
