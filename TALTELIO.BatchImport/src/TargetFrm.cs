/*
 * Loads a hierarchy from a web service and shows it as a tree, then reports the user's choice to
 * subscribers. On load, QueryTreeInfo sends a request and turns the returned rows into TreeInfo
 * items. TreeBind makes roots of rows whose parent ID is 0, and SubTreeNodes attaches their
 * children recursively, storing each row's ID as text in the node's Name. Selecting a node raises
 * targetevent with the node's text and that ID parsed back to an int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTELIO.Framework.Model.Cond;
using TALTELIO.Framework.Model;
using TALTELIO.Utils;
using Newtonsoft.Json.Linq;
using TALTELIO.BatchImport.BelraroWS;

namespace TALTELIO.BatchImport
{
    public partial class TargetFrm : Form
    {
        #region 自定义委托
        /// <summary>
        /// Subscribers receive the selected node's text and its numeric ID.
        /// </summary>
        public delegate void delSetTargetValue(string text, int value);
        public event delSetTargetValue targetevent;
        #endregion
        public TargetFrm()
        {
            InitializeComponent();
        }

        private void TreeBind()
        {
            List<TreeInfo> treeInfo = QueryTreeInfo();
            // Only rows with parent ID 0 start a branch, so a row whose parent ID matches no row
            // is never shown.
            List<TreeInfo> firstList = treeInfo.Where(p => p.p_obj_ID == 0).ToList();
            for (int i = 0; i < firstList.Count; i++)
            {
                TreeNode tn = new TreeNode();
                tn.Name = firstList[i].obj_ID.ToString();
                tn.Text = firstList[i].obj_Name;
                SubTreeNodes(treeInfo, firstList[i].obj_ID, tn);
                targetTree.Nodes.Add(tn);
            }
            // Every node gets image 0 from imageList1.
            targetTree.ImageList = imageList1;
            targetTree.ImageIndex = 0;
            targetTree.ExpandAll();
        }

        /// <summary>
        /// Each call scans the whole list for rows whose parent is parentId and recurses into each
        /// of them, building the subtree depth first.
        /// </summary>
        private static void SubTreeNodes(List<TreeInfo> treeList, int parentId, TreeNode treeNode)
        {
            List<TreeInfo> subTree = treeList.Where(p => p.p_obj_ID == parentId).ToList();
            foreach (TreeInfo sub in subTree)
            {
                TreeNode subTree_node = new TreeNode();
                subTree_node.Name = sub.obj_ID.ToString();
                subTree_node.Text = sub.obj_Name;
                SubTreeNodes(treeList, sub.obj_ID, subTree_node);
                treeNode.Nodes.Add(subTree_node);
            }
        }

        private static List<TreeInfo> QueryTreeInfo()
        {
            CommonDataCond cdc = new CommonDataCond();
            cdc.ws = new WsCond();
            cdc.ws.wsId = "BATTARGETTREE";
            cdc.ws.logId = "1111111";
            // The timestamp includes milliseconds.
            cdc.ws.callDatetime = DateHelper.ConvertString(DateTime.Now, DateHelper.FORMAT_yyyy_MM_dd_HH_mm_ss_fff);
            cdc.ws.ipAddr = "10.100.100.100";
            cdc.ws.supplierId = "taltelio";
            // A null cond means the request carries no filter.
            cdc.cond = null;
            string jsonReq = JsonHelper.ToJson(cdc);
            WSService ws = new WSService();
            string jsonResp = ws.callService(jsonReq);
            CommonDataInfo cdi = JsonHelper.FromJson<CommonDataInfo>(jsonResp);
            // The response list is cast to a JArray, and each element must hold obj_ID, obj_Name
            // and p_obj_ID; a non-numeric ID makes int.Parse throw.
            JArray ja = (JArray)cdi.list;
            List<TreeInfo> treeInfo = new List<TreeInfo>();
            foreach (JObject jo in ja)
            {
                treeInfo.Add(new TreeInfo()
                {
                    obj_ID = int.Parse(jo["obj_ID"].ToString()),
                    obj_Name = jo["obj_Name"].ToString(),
                    p_obj_ID = int.Parse(jo["p_obj_ID"].ToString())
                });
            }
            return treeInfo;
        }

        private void TargetFrm_Load(object sender, EventArgs e)
        {
            TreeBind();
        }

        private void targetTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // With no subscribers, a selection has no effect.
            if (targetevent != null)
            {
                TreeNode tn = targetTree.SelectedNode;
                // Name holds the ID as text, so a node named "12" reports 12.
                targetevent(tn.Text, int.Parse(tn.Name));
            }
        }
    }

    /// <summary>
    /// Holds a path, one file and a file list, with no logic of its own.
    /// </summary>
    public class FileCond
    {
        private string _ftppath;
        private FileInfo _fi;
        private List<FileInfo> _filelist;

        public string ftppath
        {
            get { return _ftppath; }
            set { _ftppath = value; }
        }

        public FileInfo file
        {
            get { return _fi; }
            set { _fi = value; }
        }

        public List<FileInfo> filelist
        {
            get { return _filelist; }
            set { _filelist = value; }
        }
    }
}
