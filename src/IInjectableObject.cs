/// <summary>
/// Marks an object whose public [Inject] properties the DependencyInjector fills.
/// </summary>
public interface IInjectableObject
{
}
