/*
 * Exposes a single parameterless RunNext method.
 */
namespace GarteTo.Core.Utils
{
    public interface TaskController
    {
        void RunNext();
    }
}
