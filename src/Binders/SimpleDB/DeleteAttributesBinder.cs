/*
 * Holds the inputs for deleting attributes of one item in a domain: domain and item names, a list
 * of attribute objects and an optional condition on one attribute. Load and Save translate between
 * the condition flags and the stored keys: ATTRNAME with ATTRVALUE means the IsExist case,
 * ATTRNAME with ATTREXISTS the IsNotExist case, and no ATTRNAME means no condition. The attribute
 * list is rebuilt from the child objects on Load and fully replaced on Save. RDomainName and
 * RItemName are the checked reads.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;

using BelveNex.Plugins;

namespace BelveNex.Plugins.Amazon.Binders.SimpleDB
{
    public class DeleteAttributesBinder : SessionBinder
    {
        private string _DomainName;
        private string _ItemName;
        /// <summary>
        /// Turns the condition on or off; with it off, Save writes no condition keys whatever the
        /// other condition fields hold.
        /// </summary>
        private bool _IsCondition;
        
        /// <summary>
        /// IsExist and IsNotExist are kept as opposites by Load and Save whenever a condition is
        /// present, and Save branches on IsExist alone.
        /// </summary>
        private bool _IsExist;
        private bool _IsNotExist;
        private string _AttributeName;
        /// <summary>
        /// Used only in the IsExist case; Load does not read it and Save does not write it when
        /// ATTREXISTS marks the IsNotExist case.
        /// </summary>
        private string _AttributeValue;

        /// <summary>
        /// Creating the collection here lets Load clear and refill the same instance without a null
        /// check.
        /// </summary>
        public DeleteAttributesBinder()
        {
            ItemAttribute = new ObservableCollection<Constructs.Attribute>();
        }
        public ObservableCollection<BelveNex.Plugins.Amazon.Constructs.Attribute> ItemAttribute
        {
            get;
            set;
        }

        public string DomainName
        {
            get { return _DomainName; }
            set
            {
                _DomainName = value;
                RaisePropertyChanged("DomainName");
            }
        }
        public string ItemName
        {
            get { return _ItemName; }
            set
            {
                _ItemName = value;
                RaisePropertyChanged("ItemName");
            }
        }

        public bool IsCondition
        {
            get { return _IsCondition; }
            set
            {
                _IsCondition = value;
                RaisePropertyChanged("IsCondition");
            }
        }
        public bool IsExist
        {
            get { return _IsExist; }
            set 
            { 
                _IsExist = value;
                RaisePropertyChanged("IsExist");
            }
        }
        public bool IsNotExist
        {
            get { return _IsNotExist; }
            set 
            { 
                _IsNotExist = value;
                RaisePropertyChanged("IsNotExist");
            }
        }

        public string AttributeName
        {
            get { return _AttributeName; }
            set
            {
                _AttributeName = value;
                RaisePropertyChanged("AttributeName");
            }
        }
        public string AttributeValue
        {
            get { return _AttributeValue; }
            set
            {
                _AttributeValue = value;
                RaisePropertyChanged("AttributeValue");
            }
        }

        public string RDomainName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(DomainName))
                    throw new MissingRequiredParameterException("DOMAIN");
                return DomainName;
            }
        }

        public string RItemName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ItemName))
                    throw new MissingRequiredParameterException("ITEM");
                return ItemName;
            }
        }

        /// <summary>
        /// The condition flags are derived from which keys exist, not from their values: ATTREXISTS
        /// is tested with Has only, so any stored text there selects the IsNotExist case.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Sets IsExist up front so a parameter set without ATTRNAME still loads with the
            // value-match choice selected. IsNotExist is not reset on that path and IsCondition is
            // not cleared by Load.
            IsExist = true;
            DomainName = p.GetString("DOMAIN");
            ItemName = p.GetString("ITEM");
            // ATTREXISTS takes precedence: when present only the name is read, and AttributeValue
            // keeps its previous content.
            if (p.Has("ATTREXISTS"))
            {
                AttributeName = p.GetString("ATTRNAME");
            }
            else if (p.Has("ATTRNAME"))
            {
                AttributeName = p.GetString("ATTRNAME");
                AttributeValue = p.GetString("ATTRVALUE");
            }
            ItemAttribute.Clear();
            foreach (var attr in p.GetObjects<BelveNex.Plugins.Amazon.Constructs.Attribute>())
                ItemAttribute.Add(attr);

            // Example: ATTRNAME "color" with ATTREXISTS present gives IsCondition true, IsExist
            // false and IsNotExist true; ATTRNAME "color" with ATTRVALUE "red" and no ATTREXISTS
            // gives IsCondition true, IsExist true and IsNotExist false.
            if (p.Has("ATTRNAME"))
            {
                IsCondition = true;
                if (p.Has("ATTREXISTS"))
                {
                    IsExist = false;
                    IsNotExist = true;
                }
                else
                {
                    IsNotExist = false;
                    IsExist = true;
                }
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("DOMAIN", DomainName);
            p.Set("ITEM", ItemName);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            // With an empty list nothing is added after RemoveObjects, so the stored child objects
            // end up empty as well.
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects<BelveNex.Plugins.Amazon.Constructs.Attribute>(ItemAttribute);
            }

            // Earlier condition keys are removed first. With IsCondition off nothing about the
            // condition is written, so Load sees no ATTRNAME and the condition comes back off.
            p.Set("ATTRNAME", null);
            p.Set("ATTRVALUE", null);
            p.Set("ATTREXISTS", null);
            if (IsCondition)
            {
                // Only IsExist decides the branch; the flags are reassigned so IsNotExist matches
                // even if it was left out of step before the save.
                if (IsExist)
                {
                    p.Set("ATTRNAME", AttributeName);
                    p.Set("ATTRVALUE", AttributeValue);
                    IsExist = true;
                    IsNotExist = false;
                }
                else
                {
                    // Writes the marker "no" under ATTREXISTS; Load only tests that the key
                    // exists, so it is the key's presence that carries this case back.
                    IsExist = false;
                    IsNotExist = true;
                    p.Set("ATTRNAME", AttributeName);
                    p.Set("ATTREXISTS", "no");
                }
            }
        }
    }
}
