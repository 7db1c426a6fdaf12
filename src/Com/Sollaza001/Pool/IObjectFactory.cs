namespace Com.Sollaza001.Pool
{
    /// <summary>
    /// Makes, activates, deactivates and destroys the objects of a pool.
    /// </summary>
    public interface IObjectFactory<T>
    {
        T CreateObject(bool doActive);

        void DestroyObject(T t);

        void ActivateObject(T t);

        void UnActivateObject(T t);
    }
}
