/*
 * Receives integer notifications through the library's subscriber interface and turns two known
 * values into flags on the main window. Every value is logged first.
 */
using System;
using LiveWireLib;

namespace C_Sharp_Application
{
    public class Notification : IBaseSubscriber
    {
        private mainWindow m_app;
        public Notification(mainWindow mainWindowContext)
        {
            m_app = mainWindowContext;
        }

        public void Notify(int value)
        {
            Console.WriteLine("Notify( " + value + " )");

            // The two checks are separate ifs, so a value equal to both constants sets both flags;
            // other values are only logged, and no flag is ever cleared here.
            if(value == mainWindow.m_iGrab2NotificationValue) //grab done
            {
                Console.WriteLine("Notify => " + "grab Done");
                m_app.m_bGrab2NotificationDone = true;
            }

            if(value == mainWindow.m_iCaptureNotificationValue) // capture done
            {
                Console.WriteLine("Notify => " + "Capture Done");
                m_app.m_bCaptureNotificationDone = true;
            }

        }
    }
}
