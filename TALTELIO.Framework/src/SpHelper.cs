/*
 * Maps wsIds to methods on configured classes. LoadSpMapping parses the XML file into
 * SpMappingInfo. InitSpMethod creates one instance per class with the DbProvider and records each
 * method in the shared static spMethods table, and GetSpMethod looks methods up there.
 * InitSpMethod must run before any lookup can succeed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TALTELIO.Framework.DataAccess;
using TALTELIO.Framework.Model.Sp;

namespace TALTELIO.Framework
{
    /// <summary>
    /// 静态方法配置辅助类。配置文件格式：
    /// &lt;spMapping&gt;&lt;class type="类全名, 程序集名"&gt;&lt;method wsId="..." name="方法名" /&gt;&lt;/class&gt;&lt;/spMapping&gt;
    /// </summary>
    internal static class SpHelper
    {
        private static readonly Dictionary<string, SpMethod> spMethods = new Dictionary<string, SpMethod>();

        /// <summary>
        /// 读取静态方法配置文件
        /// </summary>
        public static SpMappingInfo LoadSpMapping(string path)
        {
            SpMappingInfo info = new SpMappingInfo();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement cls in doc.DocumentElement.SelectNodes("class"))
            {
                Dictionary<string, string> methods = new Dictionary<string, string>();
                foreach (XmlElement method in cls.SelectNodes("method"))
                    methods[method.GetAttribute("wsId")] = method.GetAttribute("name");
                info.Classes[cls.GetAttribute("type")] = methods;
            }
            return info;
        }

        /// <summary>
        /// 以数据访问对象实例化配置的类，并按wsId登记其方法
        /// </summary>
        public static void InitSpMethod(DbProvider dbProvider, SpMappingInfo spMappingInfo)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> cls in spMappingInfo.Classes)
            {
                // throwOnError is true, so an unknown type throws; the class needs a public
                // constructor taking a DbProvider.
                Type type = Type.GetType(cls.Key, true);
                object instance = Activator.CreateInstance(type, dbProvider);
                foreach (KeyValuePair<string, string> method in cls.Value)
                    spMethods[method.Key] = new SpMethod(instance, type.GetMethod(method.Value));
            }
        }

        /// <summary>
        /// 按wsId取得静态方法，没有时返回null
        /// </summary>
        public static SpMethod GetSpMethod(string wsId)
        {
            SpMethod method;
            return spMethods.TryGetValue(wsId, out method) ? method : null;
        }
    }
}
