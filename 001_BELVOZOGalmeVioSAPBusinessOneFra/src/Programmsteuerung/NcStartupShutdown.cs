namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung
{
    /// <summary>
    /// Start und Ende des Add-Ons: meldet beides an die angemeldeten Programmteile (z. B. das Menü).
    /// </summary>
    public class NcStartupShutdown
    {
        private static NcStartupShutdown mInstanz;

        public delegate void NdStartup();
        public delegate void NdShutdown();

        public event NdStartup StartupEvent;
        public event NdShutdown ShutdownEvent;

        private NcStartupShutdown()
        {
        }

        /// <summary>
        /// Einzige Instanz.
        /// </summary>
        public static NcStartupShutdown Instanz
        {
            get
            {
                if (mInstanz == null)
                {
                    mInstanz = new NcStartupShutdown();
                }
                return mInstanz;
            }
        }

        public void Startup()
        {
            StartupEvent?.Invoke();
        }

        public void Shutdown()
        {
            ShutdownEvent?.Invoke();
        }
    }
}
