using System.Reflection;

namespace TALTELIO.Framework.Model.Sp
{
    /// <summary>
    /// 静态方法
    /// </summary>
    class SpMethod
    {
        /// <summary>
        /// 静态方法对象实例
        /// </summary>
        private object dataInstance;

        /// <summary>
        /// 静态方法对象实例
        /// </summary>
        public object DataInstance
        {
            // The target object passed to MethodInfo.Invoke; for a static method it is ignored and
            // may be null.
            get { return dataInstance; }
        }

        /// <summary>
        /// 静态方法
        /// </summary>
        private MethodInfo method;

        /// <summary>
        /// 静态方法
        /// </summary>
        public MethodInfo Method
        {
            get { return method; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="instance">实例</param>
        /// <param name="method">静态方法</param>
        public SpMethod(object instance, MethodInfo method)
        {
            dataInstance = instance;
            this.method = method;
        }

    }
}
