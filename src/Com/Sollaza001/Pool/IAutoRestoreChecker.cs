namespace Com.Sollaza001.Pool
{
    /// <summary>
    /// Says whether a taken object can go back to its pool.
    /// </summary>
    public interface IAutoRestoreChecker
    {
        bool Restore { get; }
    }
}
