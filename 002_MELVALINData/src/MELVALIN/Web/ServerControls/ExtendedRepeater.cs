/*
 * Extends the Repeater so the first and the last data row can have their own templates. CreateItem
 * gives item 0 to ItemTemplateFirstRow and the item whose index equals DataItemCount, the index of
 * the last row, to ItemTemplateLastRow, building both as ExtendedRepeaterItem. InitializeItem then
 * skips those items so the normal item template is not added as well. GetData keeps the bound rows
 * as a collection so DataItemCount can count them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MELVALIN.Web.ServerControls
{
    [ToolboxData("<{0}:ExtendedRepeater runat=server></{0}:ExtendedRepeater>")]
    public class ExtendedRepeater:Repeater
    {
        private ITemplate _ItemTemplateFirstRow;
        private ITemplate _ItemTemplateLastRow;
        private int _DataItemCount;
        private System.Collections.IEnumerable _BoundData;
        
        public ExtendedRepeater()
        {
            // Any value below -1 means "not computed yet". A value of -1 or above is kept until
            // DataItemCount is set again or the repeater is bound to data again.
            _DataItemCount = -2;
        }

        /// <summary>
        /// TemplateContainer makes Container in the template's binding expressions a RepeaterItem,
        /// and InnerProperty lets the template be written as a nested element in the page markup.
        /// </summary>
        [TemplateContainer(typeof(RepeaterItem))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate ItemTemplateFirstRow
        {
            get { return _ItemTemplateFirstRow; }
            set { _ItemTemplateFirstRow = value; }
        }
        [TemplateContainer(typeof(RepeaterItem))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate ItemTemplateLastRow
        {
            get { return _ItemTemplateLastRow; }
            set { _ItemTemplateLastRow = value; }
        }

        /// <summary>
        /// Holds the zero-based index of the last row, one less than the row count: three rows give
        /// 2, an empty collection gives -1, and a null source gives 0.
        /// </summary>
        public int DataItemCount
        {
            get
            {
                if (_DataItemCount < -1)
                {
                    try
                    {
                        // Rows saved by GetData during binding take precedence over DataSource,
                        // since a DataSource that is only enumerable cannot be counted.
                        object ds = _BoundData != null ? _BoundData : DataSource;
                        if (ds == null)
                        {
                            _DataItemCount = 0;
                            return _DataItemCount;
                        }
                        System.Collections.IEnumerator ieDataSource = ds as System.Collections.IEnumerator;
                        // For an enumerator, the element it currently points at is counted instead
                        // of the enumerator itself.
                        if (ieDataSource != null)
                        {
                            Debug.WriteLine(">>System.Collections.IEnumerator");
                            ds = ieDataSource.Current;
                        }

                        System.Collections.ICollection collDataSource = ds as System.Collections.ICollection;
                        if (collDataSource != null)
                        {
                            _DataItemCount = collDataSource.Count - 1;
                            return _DataItemCount;
                        }
                        System.Collections.IDictionary dictDataSource = ds as System.Collections.IDictionary;

                       // Read before binding, a source that is neither a collection nor a
                       // dictionary leaves -2, and the count is recomputed on each read; GetData
                       // hands the bound rows over as a collection.
                       if (dictDataSource != null)
                       {
                           _DataItemCount = dictDataSource.Count - 1;
                       }
                    }
                    catch (Exception)
                    {
                        
                        // A failure while counting stores -1, which matches no item index, and the
                        // exception still reaches the caller.
                        _DataItemCount = -1;
                        throw;
                    }
                    
                }
                return _DataItemCount;
            }
            set
            {
                _DataItemCount = value;
            }

        }
        protected override System.Collections.IEnumerable GetData()
        {
            System.Collections.IEnumerable data = base.GetData();
            // An enumerable that is not a collection is copied into an ArrayList once; the copy
            // goes to the base class for binding and is kept for DataItemCount, whose cached value
            // is reset so it is counted from these rows.
            if (data != null && !(data is System.Collections.ICollection))
            {
                System.Collections.ArrayList rows = new System.Collections.ArrayList();
                foreach (object row in data)
                    rows.Add(row);
                data = rows;
            }
            _BoundData = data;
            _DataItemCount = -2;
            return data;
        }
        protected override void OnItemCreated(RepeaterItemEventArgs e)
        {
            base.OnItemCreated(e);
        }
        protected override RepeaterItem CreateItem(int itemIndex, ListItemType itemType)
        {
            RepeaterItem ret = null;
            // Only data items get the custom templates, and the first-row test comes first: with a
            // single row and both templates set, item 0 uses ItemTemplateFirstRow, while with only
            // ItemTemplateLastRow set, DataItemCount is 0 and item 0 uses that.
            if (itemType == ListItemType.AlternatingItem || itemType == ListItemType.Item)
            {
                if (itemIndex == 0 && ItemTemplateFirstRow != null)
                {
                    ret = new ExtendedRepeaterItem(itemIndex, itemType);
                    ret.TemplateControl = this.ItemTemplateFirstRow as TemplateControl;
                    ItemTemplateFirstRow.InstantiateIn(ret);
                }
                else if ((itemIndex == DataItemCount) && (ItemTemplateLastRow != null))
                {
                    ret = new ExtendedRepeaterItem(itemIndex, itemType);
                    ret.TemplateControl = this.ItemTemplateLastRow as TemplateControl;
                    ItemTemplateLastRow.InstantiateIn(ret);
                }
            }

            if (ret != null)
            {
                return ret;
            }
            else
            {
                return base.CreateItem(itemIndex, itemType);
            }
        }
        
        protected override void InitializeItem(RepeaterItem item)
        {
            // The exact type test matters: ExtendedRepeaterItem derives from RepeaterItem, so an
            // is test would let the base add the standard ItemTemplate next to the custom one
            // already instantiated.
            if (item.GetType() == typeof(RepeaterItem))
                base.InitializeItem(item);            
        }
    }
    public class ExtendedRepeaterItem : RepeaterItem
    {
        private bool _IsCustom = false;
        public ExtendedRepeaterItem(int itemIndex, ListItemType itemType) :
                            base(itemIndex, itemType)
        {

        }
        public bool IsCustom
        {
            get { return _IsCustom; }
            set { _IsCustom = value; }
        }
    }
}
