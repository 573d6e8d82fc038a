namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// Marks a class whose one instance is kept by <see cref="Singleton{T}"/>.
    /// </summary>
    public interface ISingleton
    {
    }
}
