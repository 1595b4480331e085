/// <summary>
/// One instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T instance;

    public static T Get()
    {
        if (instance == null)
            instance = new T();
        return instance;
    }
}
