/*
 * Runs the target tree form and prints each chosen node's text and value to the console.
 */
using System;
using System.Windows.Forms;

namespace TALTELIO.BatchImport
{
    static class Program
    {
        /// <summary>
        /// 打开目标树，选中节点时输出其名称和ID
        /// </summary>
        [STAThread]
        static void Main()
        {
            TargetFrm frm = new TargetFrm();
            // The handler is attached before Run, because Run blocks until the form closes.
            frm.targetevent += (text, value) => Console.WriteLine(text + " " + value);
            Application.Run(frm);
        }
    }
}
