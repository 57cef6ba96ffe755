/*
 * Lists the current company's objects, leaving out those whose group is internal, and binds one
 * entry per object group to a repeater. ObjectList is loaded once and cached. ObjectGroupList is
 * derived from it, and the lookup helpers read the cached backing field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;

public partial class ctrl_object_ctrlObjectComboBox : System.Web.UI.UserControl
{
    private List<ObjectGroup> _objectGroupList;
    public List<ObjectGroup> ObjectGroupList
    {
        get
        {
            if (_objectGroupList == null)
                _objectGroupList = GetObjectGroupsFromObjectList();

            return _objectGroupList;
        }
        set { _objectGroupList = value; }
    }

    private List<tblObject> _objectList;
    public List<tblObject> ObjectList
    {
        get
        {
            if (_objectList == null)
                _objectList = ObjectManger.Instance
                                          .GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                                          .Where(u => !u.tblObjectGroup.isInternal)
                                          .ToList();
            return _objectList;
        }
        set { _objectList = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        repObjectGroup.DataSource = ObjectGroupList;
        repObjectGroup.DataBind();
    }

    public List<ObjectGroup> GetObjectGroupsFromObjectList()
    {
        // GroupIdComparer makes Distinct keep only the first object of each group, so each group
        // id appears once.
        var data = ObjectList.Distinct(new GroupIdComparer()).ToList();
        var objgroup = new List<ObjectGroup>();
        foreach (var d in data)
            objgroup.Add(new ObjectGroup() { pkId = d.tblObjectGroup.pkId, Name = d.tblObjectGroup.name });
        return objgroup;
    }

    /// <summary>
    /// Reads _objectList directly, so ObjectList must have been read before this call, as Page_Load
    /// does through ObjectGroupList.
    /// </summary>
    public List<tblObject> GetObjectsByGroupId(string groupId)
    {
       return _objectList.Where(c => c.tblObjectGroup.pkId == groupId).ToList();
    }
    
    /// <summary>
    /// Returns the objectName of the first cached object with a matching pkId. It needs the same
    /// earlier read of ObjectList as GetObjectsByGroupId.
    /// </summary>
    public string GetObjectInfoById(string pkId)
     {
         string objectInfo = "";
         tblObject tOBject = _objectList.Where(c => c.pkId == pkId).FirstOrDefault();
         objectInfo = tOBject.objectName;
         return objectInfo;
     }

    public class ObjectGroup
    {
        public string pkId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Two objects count as equal when their groups share a pkId. A null group id gives a hash of
    /// 0.
    /// </summary>
    public class GroupIdComparer : IEqualityComparer<tblObject>
    {
        public bool Equals(tblObject a, tblObject b)
        {
            return a.tblObjectGroup.pkId == b.tblObjectGroup.pkId;
        }

        public int GetHashCode(tblObject obj)
        {
            if(obj.tblObjectGroup.pkId != null)
                return  obj.tblObjectGroup.pkId.GetHashCode();
            return 0;
        }
    }
}
