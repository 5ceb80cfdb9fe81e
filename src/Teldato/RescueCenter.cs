using System;
using System.Text;

namespace Teldato
{
    /// <summary>
    /// Keeps what the cleaners change between BeginSession and EndSession as a backup that can be
    /// restored or deleted later.
    /// </summary>
    public sealed class RescueCenter : Base
    {
        public void BeginSession(string sessionName, string applicationName)
        {
            DelphiInterface.RescueCenter_BeginSession(sessionName, applicationName);
        }

        /// <summary>
        /// Keeps the session's changes as a backup when commitChanges is true, and drops them
        /// otherwise.
        /// </summary>
        public void EndSession(bool commitChanges)
        {
            DelphiInterface.RescueCenter_EndSession(commitChanges ? (byte)1 : (byte)0);
        }

        public RescueItem[] Items
        {
            get
            {
                DelphiInterface.RescueCenter_Items_Populate();
                RescueItem[] items = new RescueItem[DelphiInterface.RescueCenter_Items_GetCount()];
                for (int index = 0; index < items.Length; index++)
                {
                    int second = 0, minute = 0, hour = 0, day = 0, month = 0, year = 0, numberOfChanges = 0;
                    long fileSize = 0;
                    StringBuilder description = new StringBuilder(260);
                    DelphiInterface.RescueCenter_Items_GetItem(index, ref second, ref minute, ref hour, ref day, ref month, ref year, ref fileSize, ref numberOfChanges, description, description.Capacity);
                    items[index] = new RescueItem(new DateTime(year, month, day, hour, minute, second), fileSize, numberOfChanges, description.ToString());
                }
                return items;
            }
        }

        public bool Restore(int index)
        {
            return DelphiInterface.RescueCenter_Items_Restore(index);
        }

        public bool Delete(int index)
        {
            return DelphiInterface.RescueCenter_Items_Delete(index);
        }
    }
}
