/*
 * XmlSerializer target types for the table text of a Get reply. The root's Item becomes one
 * ItemsItem, and that item's key/value elements become a flat string array. Unlike the generated
 * request and response types, none of these classes raise change notifications.
 */
namespace Resto.Front.Api.ManzanaPlugin
{

    // The rows of EntityService.GetResponse.TableData once its CDATA markers are stripped:
    // <Items><Item><AttributeKeyValuePair><Key/><Value/></AttributeKeyValuePair>...</Item></Items>,
    // with no namespace. Only the first Item is kept.
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class Items
    {

        /// <summary>
        /// A single object, not an array, so the serializer fills one ItemsItem; it stays null when
        /// the root has no Item element.
        /// </summary>
        private ItemsItem itemField;

        /// <remarks/>
        public ItemsItem Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ItemsItem
    {

        /// <summary>
        /// With XmlElement and no array wrapper, each AttributeKeyValuePair element directly inside
        /// Item adds one entry here, in document order.
        /// </summary>
        private ItemsItemAttributeKeyValuePair[] attributeKeyValuePairField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AttributeKeyValuePair")]
        public ItemsItemAttributeKeyValuePair[] AttributeKeyValuePair
        {
            get
            {
                return this.attributeKeyValuePairField;
            }
            set
            {
                this.attributeKeyValuePairField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ItemsItemAttributeKeyValuePair
    {

        /// <summary>
        /// Key and Value bind by default to child elements of the same names; an absent element
        /// leaves its field null.
        /// </summary>
        private string keyField;

        private string valueField;

        /// <remarks/>
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
