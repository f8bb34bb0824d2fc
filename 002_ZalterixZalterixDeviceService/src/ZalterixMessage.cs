/*
 * Holds a message's type, name and data as plain settable strings, all null until set. The
 * two-argument constructor leaves Data null. The encoder cannot take such a message, because it
 * reads Data.Length; the decoder fills all three values.
 */
namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixMessage
    {
        string m_messageType = null;
        string m_messageName = null;
        string m_data = null;

        public ZalterixMessage()
        {
        }

        public ZalterixMessage(string type, string name)
        {
            m_messageType = type;
            m_messageName = name;
        }

        public ZalterixMessage(string type, string name, string data)
        {
            m_messageType = type;
            m_messageName = name;
            m_data = data;
        }
        
        public string MessageType
        {
            get { return m_messageType; }
            set { m_messageType = value; }
        }

        public string MessageName
        {
            get { return m_messageName; }
            set { m_messageName = value; }
        }

        public string Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

    }
}
