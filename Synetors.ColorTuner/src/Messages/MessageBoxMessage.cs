/*
 * A message object carrying one text string, fixed at construction.
 */
namespace Synetors.ColorTuner.Messages
{
    public class MessageBoxMessage
    {
        public MessageBoxMessage(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
