/*
 * Maps a predefined message value to the code string stored in the database. The switch maps one
 * value, and any other value returns an empty string.
 */
namespace Telbetor.SF.UI.Informer
{
    public static class SoneliaPredefinedMessageDecoder
    {
        public static string GetMessage(SoneliaPredefinedMessage predefinedMessage)
        {
            string message = string.Empty;
            switch (predefinedMessage)
            {
                case SoneliaPredefinedMessage.ServiceLineF07:
                    message = "ObslugaLini_F-07";
                    break;
            }
            return message;
        }
    }
}
