/*
 * Wraps a single MessageInfo string, null until set, in a [Serializable] class.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    [Serializable()]
    public class JindianziAddInfo
    {
        string messageInfo;
        public string MessageInfo
        {
            get
            {
                return messageInfo;
            }
            set { messageInfo = value; }
        }
    }
}
