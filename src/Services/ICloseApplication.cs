namespace MELNELIN.Services
{
    /// <summary>
    /// Closes the app; each platform registers its own in the DependencyService.
    /// </summary>
    public interface ICloseApplication
    {
        void CloseApplication();
    }
}
