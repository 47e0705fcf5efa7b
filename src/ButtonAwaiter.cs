/*
 * Lets code await a WPF Button. The extension returns an awaiter whose IsCompleted is always
 * false, so every await suspends. OnCompleted then resumes the continuation on the next Click, and
 * GetResult returns nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace PB2PC
{
    public static class ButtonAwaiterExtensions
    {
        public static ButtonAwaiter GetAwaiter(this Button button)
        {
            return new ButtonAwaiter { Button = button };
        }
    }

    public class ButtonAwaiter : INotifyCompletion
    {
        public bool IsCompleted => false;

        public void GetResult()
        {

        }

        public Button Button { get; set; }

        public void OnCompleted(Action continuation)
        {
            System.Windows.RoutedEventHandler handler = null;
            handler = (o, e) =>
            {
                // Unsubscribing before resuming means each await uses up exactly one click, and no
                // handler is left on the button.
                Button.Click -= handler;
                continuation();
            };
            Button.Click += handler;
        }
    }
}
