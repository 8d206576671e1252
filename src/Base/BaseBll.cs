namespace Doaa.Base
{
    /// <summary>
    /// Base of the business classes.
    /// </summary>
    public class BaseBll
    {
    }
}
