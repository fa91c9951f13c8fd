/*
 * A static, argument-free notification that any caller can raise for every current subscriber.
 */
namespace MLRuntime
{
    public sealed class MLRuntime
    {
        private MLRuntime()
        {
        }

        public static event LanguageChangedDelegate LanguageChanged;

        public static void BroadcastLanguageChanged()
        {
            // The local copy keeps the null check and call consistent if another thread
            // unsubscribes in between.
            LanguageChangedDelegate handler = LanguageChanged;
            if (handler != null)
            {
                handler();
            }
        }

        public delegate void LanguageChangedDelegate();
    }
}
