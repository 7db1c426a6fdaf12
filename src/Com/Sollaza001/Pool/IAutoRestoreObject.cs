namespace Com.Sollaza001.Pool
{
    /// <summary>
    /// An object taken from a pool; its checker decides when it goes back.
    /// </summary>
    public interface IAutoRestoreObject<T>
    {
        T Get();

        IAutoRestoreChecker Restore { set; }
    }
}
