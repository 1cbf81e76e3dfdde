using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TALTELIO.BatchImport;
using TALTELIO.Framework.DataAccess;
using Xunit;

namespace BatchImport.Tests
{
    /// <summary>
    /// Target tree rows (two roots, a child, a grandchild, an orphan) read through the running back end (DISPLAY set, e.g. Xvfb).
    /// Once the SOAP client is made, System.Web's configuration replaces this file's in the test host (the
    /// process's own config is read instead): the provider is made before, and the proxy takes its generated
    /// URL, the site's http://127.0.0.1:8085/WSService.asmx.
    /// </summary>
    public class TreeRows : IDisposable
    {
        static readonly DbProvider provider = TALTELIO.Framework.Config.ConfigHelper.GetDbProvider("BelraroDbConn");

        static void Sql(string sql)
        {
            var helper = new DbCmdHelper(provider, sql);
            helper.DbCmdInfo.CommandType = CommandType.Text;
            DbManager.ExecNonQuery(helper);
        }

        public TreeRows()
        {
            Sql(@"delete from tb_tree_object where objectid between 8001 and 8009;
                insert into tb_tree_object(objectid, objectname, pobjectid, sn) values
                    (8001, '测试工程部', 0, 1), (8002, '测试财务部', 0, 2), (8003, '测试设计科', 8001, 1),
                    (8004, '测试图纸组', 8003, 1), (8005, '测试孤立', 8999, 1)");
        }

        public void Dispose()
        {
            Sql("delete from tb_tree_object where objectid between 8001 and 8009");
        }
    }

    public class TargetFrmTests : IClassFixture<TreeRows>
    {
        static TreeView Load(TargetFrm frm)
        {
            frm.Show();
            return (TreeView)frm.Controls[0];
        }

        [Fact]
        public void ShowsTheTreeFromTheBackEnd_AndSelectingANodeRaisesTargetEvent()
        {
            using (var frm = new TargetFrm())
            {
                var picked = new List<string>();
                frm.targetevent += (name, id) => picked.Add(name + " " + id);
                TreeView tree = Load(frm);
                TreeNode grandchild = tree.Nodes["8001"].Nodes["8003"].Nodes["8004"];
                Assert.Equal("测试图纸组", grandchild.Text);
                Assert.True(tree.Nodes["8001"].IsExpanded);
                // Roots have parent 0, children sit under their parent, orphans are left out.
                Assert.Equal(new[] { "8001", "8002" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name).Where(n => n.StartsWith("800")));
                Assert.Equal(new[] { "8003" }, tree.Nodes["8001"].Nodes.Cast<TreeNode>().Select(n => n.Name));
                Assert.Empty(tree.Nodes["8002"].Nodes);
                Assert.Empty(tree.Nodes.Find("8005", true));
                tree.SelectedNode = grandchild;
                Assert.Equal("测试图纸组 8004", picked.Last());
            }
        }
    }
}
