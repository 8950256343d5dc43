/// <summary>
/// Builds instances through the parameterless constructor that T must have.
/// </summary>
public class DefaultFactory<T> : IFactory<T> where T : new()
{
    public T Create()
    {
        return new T();
    }
}
