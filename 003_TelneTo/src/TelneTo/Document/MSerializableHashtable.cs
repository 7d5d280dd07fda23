/*
 * Makes a Hashtable round-trip through XML by implementing IXmlSerializable. WriteXml emits a
 * SerializableHashtable element with one item per entry whose value is not null. Each item holds a
 * key and a value, and each of those carries a type attribute. ReadXml walks the same layout back
 * and rebuilds every key and value with an XmlSerializer for the named type. Color and
 * StringCollection values use fixed marker strings instead of type names, and colors are stored as
 * their ARGB integer.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TelneTo.Document
{
    /// <summary>
    /// XMLシリアライズ可能なハッシュテーブル
    /// </summary>
    [Serializable]
    public class MSerializableHashtable : Hashtable, IXmlSerializable
    {
        #region コンストラクタとデストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MSerializableHashtable()
        {
        }

        /// <summary>
        /// コンストラクタ（逆シリアライズ用）
        /// </summary>
        protected MSerializableHashtable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region IXmlSerializable メンバー

        /// <summary>
        /// XMLスキーマを取得する
        /// </summary>
        public XmlSchema GetSchema()
        {
            // nullを返す
            return null;
        }

        /// <summary>
        /// XMLを読み込む
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // (reader.Read()の前に取得する)
            bool isEmptyElement = reader.IsEmptyElement;
            // This Read steps past the wrapper element that the caller's serializer wrapped around
            // the table, so its emptiness must be captured beforehand.
            reader.Read();
            // Emptyならば何もしない
            if (isEmptyElement)
            {
                // An empty wrapper holds no root element, so the table keeps its current entries.
                return;
            }

            // rootタグの読み込み
            reader.ReadStartElement("SerializableHashtable");
            // None means the reader reached the end of input right after the root start tag.
            if (reader.NodeType == XmlNodeType.None)
            {
                return;
            }

            // keyとvalueの読み込み
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Each pass consumes exactly one item, and the loop stops on the root's end tag.
                reader.ReadStartElement("item");

                // key
                var keyType = Type.GetType(reader.GetAttribute("type"));
                // The type attribute is read first because the reader still sits on the key
                // element; after this call it is positioned on the serialized key content.
                reader.ReadStartElement("key");
                var keySerializer = new XmlSerializer(keyType);
                var key = keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                // value
                var valueTypeStr = reader.GetAttribute("type");
                reader.ReadStartElement("value");
                object value = null;
                // These markers must match the strings WriteXml writes for Color and
                // StringCollection values.
                if (valueTypeStr == "ColorType")
                {
                    var intSerializer = new XmlSerializer(typeof(int));
                    // The int is the ToArgb value written by WriteXml, so opaque red is stored as
                    // -65536 (0xFFFF0000) and rebuilt here.
                    value = Color.FromArgb((int)intSerializer.Deserialize(reader));
                }
                else if (valueTypeStr == "StringCollectionType")
                {
                    var strColSerializer = new XmlSerializer(typeof(StringCollection));
                    value = strColSerializer.Deserialize(reader);
                }
                else
                {
                    var type = Type.GetType(valueTypeStr);
                    // If the named type cannot be resolved, value stays null, so the entry is not
                    // added below.
                    if (type != null)
                    {
                        var serializer = new XmlSerializer(type);
                        value = serializer.Deserialize(reader);
                    }
                }
                reader.ReadEndElement();

                // This closes the item element.
                reader.ReadEndElement();

                // ハッシュテーブルに追加
                if (value != null)
                {
                    // Hashtable.Add throws on a key that is already present, including keys that
                    // were in the table before ReadXml was called.
                    Add(key, value);
                }

                // ノードを読み飛ばす
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// XMLを書き込む
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // rootタグの書き込み
            writer.WriteStartElement("SerializableHashtable");

            //  XmlSerializerを使用してハッシュテーブルを書き込む
            foreach (object key in Keys)
            {
                // 値がnullの要素は読み込み時にも追加されないため書き込まない
                if (this[key] == null)
                {
                    continue;
                }

                // ハッシュテーブルの要素の書き込み
                writer.WriteStartElement("item");

                // key
                writer.WriteStartElement("key");
                var keyType = key.GetType();
                // The full name is resolved again by Type.GetType when reading. A type that has no
                // FullName cannot be named this way, so it throws instead of writing an unreadable
                // item.
                writer.WriteAttributeString("type", keyType.FullName ?? throw new InvalidOperationException());
                var keySerializer = new XmlSerializer(keyType);
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                // value
                writer.WriteStartElement("value");
                var value = this[key];
                var valueType = value.GetType();
                if (valueType == typeof(Color))
                {
                    writer.WriteAttributeString("type", "ColorType");
                    var intSerializer = new XmlSerializer(typeof(int));
                    // The colour is written as a bare ARGB int, and the ColorType marker tells
                    // ReadXml to rebuild it with FromArgb.
                    intSerializer.Serialize(writer, ((Color)value).ToArgb());
                }
                else if (valueType == typeof(StringCollection))
                {
                    writer.WriteAttributeString("type", "StringCollectionType");
                    var strColSerializer = new XmlSerializer(typeof(StringCollection));
                    strColSerializer.Serialize(writer, value);
                }
                else
                {
                    writer.WriteAttributeString("type", valueType.FullName ?? throw new InvalidOperationException());
                    var serializer = new XmlSerializer(valueType);
                    serializer.Serialize(writer, value);
                }
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            // Only the root is closed here; the outer wrapper element belongs to the calling
            // serializer.
            writer.WriteEndElement();
        }
        #endregion
    }
}
