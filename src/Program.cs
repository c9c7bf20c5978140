namespace Plaid
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (PlaidGame game = new PlaidGame())
            {
                game.Run();
            }
        }
    }
#endif
}
