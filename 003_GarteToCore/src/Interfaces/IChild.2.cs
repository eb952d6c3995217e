namespace GarteTo.Core.Interfaces
{
    /// <summary>
    /// An item that knows its Parent and can be detached from it.
    /// </summary>
    public interface IChild<T>
    {
        T Parent { get; }
        void Detach();
    }
}
