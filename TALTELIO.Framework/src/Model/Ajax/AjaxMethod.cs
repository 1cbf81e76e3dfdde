using System.Reflection;

namespace TALTELIO.Framework.Model.Ajax
{
    /// <summary>
    /// 静态方法
    /// </summary>
    class AjaxMethod
    {
        /// <summary>
        /// 静态方法对象实例
        /// </summary>
        private object bizInstance;

        /// <summary>
        /// 静态方法对象实例
        /// </summary>
        public object BizInstance
        {
            // The object the method is invoked on; it may be null for a static method.
            get { return bizInstance; }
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
        public AjaxMethod(object instance, MethodInfo method)
        {
            bizInstance = instance;
            this.method = method;
        }

    }
}
