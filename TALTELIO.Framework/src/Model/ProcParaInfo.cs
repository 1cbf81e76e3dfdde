/*
 * Plain data holder of ten auto-implemented properties describing one parameter: name, type name,
 * length, out and nullable flags, default and current value, plus WsID, ProcID and JsonKey.
 * Nothing validates them; unset ints are 0 and strings null.
 */
namespace TALTELIO.Framework.Model
{
    public class ProcParaInfo
    {
        public string WsID
        {
            get;
            set;
        }

        public int ProcID
        {
            get;
            set;
        }

        public string ParaName
        {
            get;
            set;
        }

        public string TypeName
        {
            get;
            set;
        }

        public int ColLength
        {
            get;
            set;
        }

        public bool IsOutParam
        {
            get;
            set;
        }

        public bool IsNullable
        {
            get;
            set;
        }

        public object ParaValue
        {
            get;
            set;
        }

        public string JsonKey
        {
            get;
            set;
        }

        public string ParaDefault
        {
            get;
            set;
        }
    }
}
