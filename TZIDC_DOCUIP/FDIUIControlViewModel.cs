namespace TZIDC_DOCUIP
{
    using System;

    /// <summary>
    /// The view model of <see cref="FDIUIControl" />, its DataContext.
    /// </summary>
    public class FDIUIControlViewModel : IDisposable
    {
        /// <inheritdoc />
        public void Dispose()
        {
            // The view model holds nothing that needs releasing.
        }
    }
}
