/*
 * Reads a JPK XML stream into the root type that the given assembly defines for the chosen schema,
 * then writes an .xlsx workbook with one sheet for each requested group name. ExportJpk must run
 * first: it stores the group list, label map and key lists in fields that every sheet builder
 * reads, then fileNameAndType sends each group to a table builder, a key/value builder or one of
 * two total builders. Values are found by reflection: GetValue matches a property name anywhere in
 * the nested schema objects, and ResolvePath follows dotted paths and flattens arrays.
 * normalizeValue and typeConvert turn enums and decimals into strings and doubles before they
 * reach a cell.
 */
using DevExpress.Data.Extensions;
using DevExpress.Export.Xl;
using ReflectionHelpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace JpkExport
{
    /// <summary>
    /// Each ExportJpk call overwrites all five fields below, and every sheet builder reads them, so
    /// an instance's state belongs to the export it is currently running.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    internal class JpkExporter
    {
        /// <summary>
        /// Deserialized root object; the full name of its type picks the schema-specific branches
        /// (JPK_KR_PD, MAG, KR, JPK_V7, EWP) throughout the class.
        /// </summary>
        private object jpkObject;
        /// <summary>
        /// Group names in the order their sheets are created; "Podmiot1", "Deklaracja" and
        /// "Agregaty" get special layouts and any other name becomes a table sheet.
        /// </summary>
        private IList<string> listGroups;
        /// <summary>
        /// Maps raw names to display labels for sheet names, header cells and key cells;
        /// getSheetName falls back to the raw name when a key is missing.
        /// </summary>
        private IDictionary<string, string> sheetNames;
        /// <summary>
        /// Keys of the "Agregaty" sheet: bare property names, "Type.Property" names, or paths for
        /// JPK_KR_PD documents.
        /// </summary>
        private IList<string> listGroupItems;
        /// <summary>
        /// Keys that CreateSheet_Sums looks up under PozycjeSzczegolowe.
        /// </summary>
        private IList<string> sumItems;
        /// <summary>
        /// Copies the whole stream into a new or truncated file; rewinding to 0 first means a
        /// stream that was just written is copied from its start, which requires a seekable stream.
        /// </summary>
        private void saveFile(System.IO.Stream stream, string fileName)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            stream.Position = 0;

            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                stream.CopyTo(fileStream);
            }
        }
        /// <summary>
        /// Arguments are kept in fields before anything else, because the sheet builders called
        /// later through fileNameAndType read them instead of taking parameters.
        /// </summary>
        public void ExportJpk(System.Reflection.Assembly assembly, System.IO.Stream xmlFile, string fileName, string schemaName, IList<string> listGroups, IDictionary<string, string> sheetNames, IList<string> listGroupItems, IList<string> sumItems)
        {
            this.listGroups = listGroups;
            this.sheetNames = sheetNames;
            this.listGroupItems = listGroupItems;
            this.sumItems = sumItems;
            // For schemaName "MAG" this yields "JPK.Schemas.MAG.JPK", the exact name
            // CreateSheet_Sums2 tests for.
            var schemaVersion = string.Format("JPK.Schemas.{0}.JPK", schemaName);
            // If the assembly has no type of that name, GetType returns null and the serializer
            // cannot be built, so an unknown schema name fails here before any file is touched.
            XmlSerializer serializer = new XmlSerializer(assembly.GetType(schemaVersion));

            // Deserialize reads from the stream's current position, so the caller must position
            // xmlFile at the start of the XML.
            jpkObject = serializer.Deserialize(xmlFile);
            if (jpkObject.GetType().FullName.Contains("JPK_KR_PD"))
            {
                PropertyPathResolver.FindPropertyValue(jpkObject, "ZOiS.Items.S_12_1");
            }

            fileNameAndType(fileName);
        }

        private void fileNameAndType(string fileName)
        {
            DevExpress.Export.Xl.IXlExporter exportXls = XlExport.CreateExporter(XlDocumentFormat.Xlsx);
            // The directory is only created when the path has a directory part; a bare file name
            // is written relative to the current directory.
            if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(fileName)) && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fileName)))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
            }
            // FileMode.Create truncates an existing workbook of the same name.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                // The document is disposed inside the file stream's using block, so the workbook
                // is written out before the stream closes.
                using (IXlDocument xlDocument = exportXls.CreateDocument(fileStream))
                {
                    // Sheets appear in listGroups order; a repeated group name produces a second
                    // sheet with the same name.
                    foreach (string group in listGroups)
                    {
                        switch (group)
                        {
                            case "Podmiot1":
                                CreateSheet_Podmiot(xlDocument, group);
                                break;

                            case "Deklaracja":
                                CreateSheet_Sums(xlDocument, group);
                                break;

                            case "Agregaty":
                                CreateSheet_Sums2(xlDocument, group);
                                break;

                            default:
                                CreateSheet(xlDocument, group);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first match for a name: a dotted name goes to ResolvePath; otherwise an
        /// exact public property of o2 wins, and failing that each property whose type comes from
        /// the same module as o2's type is searched depth-first, so the first non-null hit in an
        /// earlier branch shadows later ones. Returns null when nothing matches. For example
        /// GetValue(root, "CelZlozenia") finds the value inside a nested header object without
        /// naming that object.
        /// </summary>
        private object GetValue(object o2, string fieldName)
        {
            if (isMoreOneObject(fieldName))
            {
                return ResolvePath(o2, fieldName);
            }
            else
            {
                Type t = o2.GetType();
                PropertyInfo[] pi = t.GetProperties();
                int index = -1;
                // FindIndex here is the DevExpress.Data.Extensions array helper and returns -1
                // when no property has that name.
                index = pi.FindIndex(p => p.Name == fieldName);
                if (index >= 0)
                {
                    return pi[index].GetValue(o2, null);
                }
                foreach (PropertyInfo p1 in pi)
                {
                    // The module test keeps the search inside the generated schema classes and
                    // stops it descending into strings, decimals or other framework types.
                    if (p1.PropertyType.Module == t.Module)
                    {
                        object oTemp = p1.GetValue(o2, null);
                        if (oTemp != null)
                        {
                            object o = GetValue(oTemp, fieldName);
                            if (o != null)
                            {
                                return o;
                            }
                        }
                    }
                }
            }
            return null;
        }

        private bool isMoreOneObject(string name)
        {
            // Any dot in the name makes it a path for ResolvePath.
            return !(name.IndexOf('.') == -1);
        }

        /// <summary>
        /// Walks a dotted path one segment at a time. On a plain object the segment must be an
        /// exact public property, else the result is null. On an array, GetValue is applied to
        /// every element and array results are flattened one level, so the result stays an object[]
        /// from then on. For "A.B.C" where B holds 3 elements each with a C, the result is an
        /// object[] of 3 values.
        /// </summary>
        public object ResolvePath(object o, string path)
        {

            if (o == null || string.IsNullOrEmpty(path)) return null;
            string[] elements = path.Split('.');

            foreach (string element in elements)
            {
                // A null met mid-path ends the walk with null instead of throwing.
                if (o == null) return null;

                if (o is Array)
                {
                    List<object> objects = new List<object>();

                    foreach (var i in o as Array)
                    {
                        // GetValue is used here rather than GetProperty, so within arrays a
                        // segment may match a property nested deeper than the element itself.
                        o = GetValue(i, element);

                        if (o is Array)
                        {
                            foreach (var j in o as Array)
                            {
                                objects.Add(j);
                            }
                        }
                        else
                        {
                            objects.Add(o);
                        }
                    }
                    o = objects.ToArray();
                }
                else
                {
                    var prop = o.GetType().GetProperty(element);

                    if (prop == null) return null;

                    o = prop.GetValue(o);
                }
            }
            return o;
        }

        /// <summary>
        /// Writes a table: the value found under the group name is either a collection, giving one
        /// row per element, or a single object, giving one row; the header comes from the first
        /// element's properties only, so later elements are expected to share its type.
        /// </summary>
        private void CreateSheet(IXlDocument workbook, string title)
        {
            using (IXlSheet sheet = workbook.CreateSheet())
            {
                sheet.Name = getSheetName(title);
                var settingObject = GetValue(jpkObject, title);
                if (settingObject != null)
                {
                    var isHeader = false;
                    // A non-enumerable value is wrapped in a one-element array so the
                    // single-object and collection cases share one loop.
                    foreach (var settingObj in settingObject as IEnumerable ?? new[] { settingObject })
                    {
                        var filedsInfo = getPropertiesInfo(settingObj);
                        if (!isHeader)
                        {
                            createColumnsSetting(sheet, filedsInfo);
                            isHeader = true;
                        }
                        cellValue(sheet, settingObj, filedsInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Builds a two-column label/value sheet: CelZlozenia and NazwaSystemu from the header
        /// object first, then every leaf value under the group, flattened by
        /// getObjectsPropertyValue.
        /// </summary>
        private void CreateSheet_Podmiot(IXlDocument workbook, string title)
        {
            using (IXlSheet sheet = workbook.CreateSheet())
            {
                sheet.Name = getSheetName(title);

                using (IXlColumn column = sheet.CreateColumn())
                {
                    column.WidthInPixels = 150;
                }
                using (IXlColumn column = sheet.CreateColumn())
                {
                    column.WidthInPixels = 150;
                }

                var naglowek = GetValue(jpkObject, "Naglowek");

                var celZlozenia = GetValue(naglowek, "CelZlozenia");

                if (celZlozenia != null)
                {
                    // A value whose type lies outside the System namespace is treated as a wrapper
                    // and replaced by its Value property.
                    if (!celZlozenia.GetType().Namespace.Equals("System"))
                    {
                        celZlozenia = GetValue(celZlozenia, "Value");
                    }

                    createPropertyValue(sheet, "CelZlozenia", celZlozenia);
                }

                var nazwaSystemu = GetValue(naglowek, "NazwaSystemu");

                if (nazwaSystemu != null)
                {
                    createPropertyValue(sheet, "NazwaSystemu", nazwaSystemu);
                }

                var settingObject = GetValue(jpkObject, title);

                if (settingObject != null)
                {
                    getObjectsPropertyValue(sheet, settingObject);
                }
            }
        }
        /// <summary>
        /// Flattens an object into label/value rows: values of System-namespace types become rows,
        /// and any other value is walked recursively, so nested leaves appear in the order
        /// getPropertiesInfo returns them. A schema enum has no qualifying properties and so adds
        /// no row of its own.
        /// </summary>
        private void getObjectsPropertyValue(IXlSheet sheet, object obj)
        {
            var filedsInfo = getPropertiesInfo(obj);
            foreach (PropertyInfo propertyInfo in filedsInfo)
            {
                var o = GetValue(obj, propertyInfo.Name);
                if (o != null)
                {
                    if (o.GetType().Namespace.Equals("System"))
                    {
                        string po = propertyInfo.Name;
                        // For an "Item" choice property the row is labelled with the text of
                        // ItemElementName, so the label names the element that was actually
                        // present.
                        if (propertyInfo.Name == "Item")
                        {
                            PropertyInfo p = filedsInfo.Where(r => r.Name == "ItemElementName").FirstOrDefault();
                            if (p != null)
                            {
                                var v = GetValue(obj, p.Name);
                                if (v != null)
                                {
                                    po = v.ToString();
                                }
                            }
                        }
                        createPropertyValue(sheet, po, o);
                    }
                    else
                    {
                        getObjectsPropertyValue(sheet, o);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the declaration totals sheet: each sumItems key starts at 0, so missing values
        /// still show as 0, and found values replace it. A duplicate key in sumItems makes Add
        /// throw before the sheet is created.
        /// </summary>
        private void CreateSheet_Sums(IXlDocument workbook, string title)
        {
            Dictionary<string, object> dicSums = new Dictionary<string, object>();
            foreach (var item1 in sumItems)
            {
                dicSums.Add(item1, 0);
            }
            using (IXlSheet sheet = workbook.CreateSheet())
            {
                sheet.Name = getSheetName(title);

                var deklaracja = GetValue(jpkObject, title);

                if (deklaracja != null)
                {
                    var pSz = GetValue(deklaracja, "PozycjeSzczegolowe");

                    foreach (var item in sumItems)
                    {
                        var itemV = GetValue(pSz, item);
                        if (itemV != null)
                        {
                            dicSums[item] = normalizeValue(itemV);
                        }
                    }
                    {
                        // The declaration's own Item value is stored under the text of
                        // ItemElementName; the indexer adds that key when it is not already one of
                        // sumItems, or overwrites it when it is.
                        var item = GetValue(deklaracja, "Item");
                        {
                            var itemElementName = GetValue(deklaracja, "ItemElementName");
                            dicSums[itemElementName.ToString()] = normalizeValue(item);
                        }
                    }
                }
                getDictionaryValues(sheet, dicSums);
            }
        }
        private void CreateSheet_Sums2(IXlDocument workbook, string title)
        {
            // Every key starts at 0, so aggregates with no matching data still produce a row;
            // duplicate keys make Add throw.
            Dictionary<string, object> dicSums = new Dictionary<string, object>();
            foreach (var item1 in listGroupItems)
            {
                dicSums.Add(item1, 0);
            }
            using (IXlSheet sheet = workbook.CreateSheet())
            {
                sheet.Name = getSheetName(title);
                // MAG takes each aggregate as a found value, JPK_KR_PD reads values by path and
                // keys them by the full path, and every other schema sums over the whole
                // document.
                if (jpkObject.GetType().FullName == "JPK.Schemas.MAG.JPK")
                {
                    foreach (var item in listGroupItems)
                    {
                        var objV = GetValue(jpkObject, item);
                        if (objV != null)
                        {
                            dicSums[item] = objV;
                        }
                    }
                }
                else if (jpkObject.GetType().FullName.Contains("JPK_KR_PD"))
                {
                    foreach (var item in listGroupItems)
                    {
                        // Values come from PropertyPathResolver by path rather than by summing,
                        // and the full path is kept as the key.
                        var objV = PropertyPathResolver.GetDoubleValue(jpkObject, item);
                        if (objV != null)
                        {
                            dicSums[item] = objV;
                        }
                    }
                }
                else
                {
                    // Every other schema accumulates totals by walking the whole document.
                    proccesObject(jpkObject, dicSums);
                }
                getDictionaryValues(sheet, dicSums);
            }
        }

        /// <summary>
        /// Walks the object graph depth-first: each element of a collection, or the object itself,
        /// is examined property by property, and a property that getSumValue does not consume is
        /// descended into. Because getSumValue consumes every property of a row rejected by
        /// isValidForSum, nothing inside such a row is summed or visited. The parameter shadows the
        /// field, but isValidForSum still reads the field.
        /// </summary>
        private void proccesObject(object jpkObject, Dictionary<string, object> dicSums)
        {
            foreach (var group in jpkObject as IEnumerable ?? new[] { jpkObject })
            {
                foreach (PropertyInfo propertyInfo in getPropertiesInfo(group))
                {
                    if (!getSumValue(group, propertyInfo, dicSums))
                    {
                        var x = propertyInfo.GetValue(group, null);
                        if (x != null)
                        {
                            proccesObject(x, dicSums);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters rows out of the totals. For JPK_V7 documents, rows of type "FP" are skipped, as
        /// are margin rows (MR_T or MR_UZ equal to "1") whose SprzedazVAT_Marza is 0 and which have
        /// a negative K_15, K_17 or K_19 with a zero partner K_16, K_18 or K_20. For KR documents,
        /// rows whose KodKonta contains "-" are skipped. Example: MR_T "1", SprzedazVAT_Marza 0,
        /// K_15 -100 and K_16 0 excludes the row; with K_16 -23 that pair alone keeps it.
        /// </summary>
        private bool isValidForSum(object obj)
        {
            if (jpkObject.GetType().FullName.Contains("JPK_V7") && !obj.GetType().Namespace.Equals("System"))
            {
                var typDok = GetValue(obj, "TypDokumentu");
                if (typDok != null && normalizeValue(typDok).Equals("FP"))
                {
                    return false;
                }

                var marza = GetValue(obj, "MR_T");
                var marzaUz = GetValue(obj, "MR_UZ");
                if ((marza != null && normalizeValue(marza).Equals("1")) || (marzaUz != null && normalizeValue(marzaUz).Equals("1")))
                {
                    if (System.Convert.ToDouble(GetValue(obj, "SprzedazVAT_Marza")) == 0)
                    {
                        var k15 = System.Convert.ToDouble(GetValue(obj, "K_15"));
                        var k17 = System.Convert.ToDouble(GetValue(obj, "K_17"));
                        var k19 = System.Convert.ToDouble(GetValue(obj, "K_19"));
                        var k16 = System.Convert.ToDouble(GetValue(obj, "K_16"));
                        var k18 = System.Convert.ToDouble(GetValue(obj, "K_18"));
                        var k20 = System.Convert.ToDouble(GetValue(obj, "K_20"));
                        if (k15 < 0 && k16 == 0 || k17 < 0 && k18 == 0 || k19 < 0 && k20 == 0)
                        {
                            return false;
                        }
                    }
                }
            }
            if (jpkObject.GetType().FullName.Equals("JPK.Schemas.KR.JPK"))
            {
                var kodKonta = GetValue(obj, "KodKonta");
                if (kodKonta != null && kodKonta.ToString().Contains("-"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the property is consumed, meaning either its row is rejected or its
        /// name is a key, so proccesObject does not descend into it. A key "T.Name" takes
        /// precedence over a bare "Name" for a property Name declared on type T, which lets
        /// same-named fields of different row types be totalled apart.
        /// </summary>
        private bool getSumValue(object obj, PropertyInfo propertyInfo, Dictionary<string, object> dicSums)
        {
            bool result = false;
            var name = propertyInfo.Name;
            var tName = propertyInfo.DeclaringType.Name;
            if (dicSums.Keys.Contains(tName + "." + name))
            {
                name = tName + "." + name;
            }
            try
            {
                if (!isValidForSum(obj))
                {
                    return true;
                }

                if (dicSums.Keys.Contains(name))
                {
                    // A null value throws on GetType, the catch swallows it and false is returned;
                    // proccesObject then skips the property because its value is null.
                    var value = propertyInfo.GetValue(obj, null);
                    var pType = value.GetType();
                    if (pType.Name.Equals("Decimal"))
                    {
                        // Decimals are added as doubles: with key "K_10" at 0 and rows holding
                        // 100.50 and 20, the total goes 100.5 then 120.5. Int32 values add as
                        // ints, and any other type simply overwrites, so the last value found
                        // wins.
                        dicSums[name] = System.Convert.ToDouble(value) + System.Convert.ToDouble(dicSums[name]);
                    }
                    else if (pType.Name.Equals("Int32"))
                    {
                        dicSums[name] = System.Convert.ToInt32(value) + System.Convert.ToInt32(dicSums[name]);
                    }
                    else
                    {
                        dicSums[name] = value;
                    }

                    result = true;
                }
            }
            catch
            {
            }
            return result;//if true o is last node
        }
        /// <summary>
        /// Picks the columns and their order. For most schemas only properties carrying an
        /// XmlElement attribute are used, ordered by that attribute's Order, whose default -1 puts
        /// unordered properties first; OrderBy is stable, so ties keep reflection order. For
        /// JPK_KR_PD every property without XmlIgnore is used, in reflection order.
        /// </summary>
        private PropertyInfo[] getPropertiesInfo(object settingObject)
        {
            if (!jpkObject.GetType().FullName.Contains("JPK_KR_PD"))
            {
                return settingObject.GetType().GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(XmlElementAttribute), false).Length > 0)
                    .OrderBy(p => ((XmlElementAttribute)p.GetCustomAttributes(typeof(XmlElementAttribute), false)[0]).Order)
                    .ToArray();
            }
            else
            {
                return settingObject.GetType().GetProperties()
                    .Where(p =>
                        p.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).Length == 0)
                              .ToArray();
            }
        }

        /// <summary>
        /// Creates column widths, then a bold header row. For EWP and JPK_KR_PD a choice property
        /// named "Items" expands to one column per XmlElement attribute and ItemsElementName gets
        /// none; both loops apply the same rule so widths line up with headers. Example: Items with
        /// 3 attributes gives 3 columns headed by their element names.
        /// </summary>
        private void createColumnsSetting(IXlSheet sheet, ICollection<PropertyInfo> filedsInfo)
        {
            var isPD = jpkObject.GetType().FullName.Contains("EWP") || jpkObject.GetType().FullName.Contains("JPK_KR_PD");

            foreach (PropertyInfo propertyInfo in filedsInfo)
            {
                int count = 1;
                if (isPD)
                {
                    if (propertyInfo.Name == "Items")
                    {
                        // XmlElement may appear several times on one property, once per allowed
                        // element, and each occurrence becomes a column.
                        count = propertyInfo.GetCustomAttributes(typeof(XmlElementAttribute), false).Count();
                    }
                    if (propertyInfo.Name == "ItemsElementName")
                    {
                        continue;
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    using (IXlColumn column = sheet.CreateColumn())
                    {
                        // String columns are 150 pixels wide and all others 100.
                        column.WidthInPixels = propertyInfo.PropertyType == typeof(string) ? 150 : 100;
                    }
                }
            }

            using (IXlRow row = sheet.CreateRow())
            {
                var styleHeader = new XlCellFormatting { Font = new XlFont { Bold = true } };
                foreach (PropertyInfo propertyInfo in filedsInfo)
                {
                    int count = 1;
                    if (isPD)
                    {
                        if (propertyInfo.Name == "Items")
                        {
                            count = propertyInfo.GetCustomAttributes(typeof(XmlElementAttribute), false).Count();
                        }
                        if (propertyInfo.Name == "ItemsElementName")
                        {
                            continue;
                        }
                    }
                    string[] name = new string[count];
                    if (isPD && propertyInfo.Name == "Items")
                    {
                        var elementsName = propertyInfo.GetCustomAttributes(typeof(XmlElementAttribute), false);
                        var index = 0;
                        foreach (XmlElementAttribute el in elementsName)
                        {
                            name[index++] = el.ElementName;
                        }
                    }
                    else
                    {
                        name[0] = propertyInfo.Name;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        using (IXlCell cell = row.CreateCell())
                        {
                            cell.Value = getSheetName(name[i]);
                            cell.ApplyFormatting(styleHeader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row of a bold label and a value; the value is normalized first so
        /// getFormatting sees doubles rather than decimals. preview is set by getDictionaryValues
        /// to right-align the total sheets' values.
        /// </summary>
        private void createPropertyValue(IXlSheet sheet, string name, object value, bool preview = false)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                var styleHeader = new XlCellFormatting { Font = new XlFont { Bold = true } };
                using (IXlCell cell = row.CreateCell())
                {
                    cell.Value = getSheetName(name);
                    cell.ApplyFormatting(styleHeader);
                }
                using (IXlCell cell = row.CreateCell())
                {
                    var obj = normalizeValue(value);
                    cell.Value = XlVariantValue.FromObject(obj);                    
                    cell.Formatting = getFormatting(obj, name);

                    if (preview)
                    {
                        cell.ApplyFormatting(XlCellAlignment.FromHV(XlHorizontalAlignment.Right, XlVerticalAlignment.Center));
                    }
                }
            }
        }
        /// <summary>
        /// Totals sheets use a wide label column of 350 pixels and a 150-pixel value column, with
        /// one row per dictionary entry.
        /// </summary>
        private void getDictionaryValues(IXlSheet sheet, IDictionary<string, object> dictionary)
        {
            using (IXlColumn column = sheet.CreateColumn())
            {
                column.WidthInPixels = 350;
            }
            using (IXlColumn column = sheet.CreateColumn())
            {
                column.WidthInPixels = 150;
            }
            foreach (KeyValuePair<string, object> entry in dictionary)
            {
                createPropertyValue(sheet, entry.Key, entry.Value, true);
            }
        }
        /// <summary>
        /// Writes one data row, with cells in the same property order as the header from
        /// createColumnsSetting. "Items" expands into one cell per declared element and
        /// "ItemsElementName" adds no cell; every other property adds exactly one cell.
        /// </summary>
        private void cellValue(IXlSheet sheet, object settingObject, IEnumerable<PropertyInfo> filedsInfo)
        {
            using (IXlRow row = sheet.CreateRow())
            {
                foreach (PropertyInfo propertyInfo in filedsInfo)
                {
                    if (propertyInfo.Name == "Items" || propertyInfo.Name == "ItemsElementName")
                    {
                        if (!(propertyInfo.Name == "ItemsElementName"))
                        {
                            var mainItems = GetValue(settingObject, "Items") as object[];
                            var mItemsE = GetValue(settingObject, "ItemsElementName") as IEnumerable;
                            // Keys are the declared element names in attribute order, each
                            // defaulting to null, so absent choices still get an empty cell and
                            // columns stay aligned.
                            var dicItem = new Dictionary<string, object>();
                            var dicItemT = new Dictionary<string, Type>();
                            foreach (XmlElementAttribute att in propertyInfo.GetCustomAttributes(typeof(XmlElementAttribute), false))
                            {
                                dicItem.Add(att.ElementName, null);
                                dicItemT.Add(att.ElementName, att.Type);
                            }
                            if (mainItems != null && mItemsE != null)
                            {
                                var index1 = 0;
                                foreach (var iE in mItemsE)
                                {
                                    // Items and ItemsElementName are parallel arrays: the i-th
                                    // name tells which element the i-th item is.
                                    dicItem[iE.ToString()] = mainItems[index1++];
                                }
                            }
                            foreach (var item in dicItem)
                            {
                                using (IXlCell cell = row.CreateCell())
                                {
                                    var v = item.Value;
                                    // Conversion uses the declared element type rather than the
                                    // runtime type, so a declared Decimal becomes a double.
                                    v = typeConvert(v, dicItemT[item.Key].Name);
                                    cell.Value = XlVariantValue.FromObject(v);
                                    if (v != null && dicItemT[item.Key].Name == "DateTime")
                                    {
                                        if (cell.Value == 0)
                                        {
                                            cell.Value = XlVariantValue.Empty;
                                        }
                                        cell.Formatting = XlNumberFormat.ShortDate;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        using (IXlCell cell = row.CreateCell())
                        {
                            var value = propertyInfo.GetValue(settingObject, null);
                            value = normalizeValue(value);
                            cell.Value = XlVariantValue.FromObject(value);

                            // A choice pair fills one date column: with ItemElementName
                            // "DataZaplaty" the date appears under Item; with "TerminPlatnosci" it
                            // appears under ItemElementName; with "NrKSeF" both cells show the
                            // value as text; any other choice leaves both cells empty.
                            if (propertyInfo.Name == "Item" || propertyInfo.Name == "ItemElementName")
                            {
                                var item = GetValue(settingObject, "Item");
                                var itemE = GetValue(settingObject, "ItemElementName");
                                if ((propertyInfo.Name == "Item" && itemE.ToString() == "DataZaplaty")
                                    || (propertyInfo.Name == "ItemElementName" && itemE.ToString() == "TerminPlatnosci"))
                                {
                                    cell.Value = XlVariantValue.FromObject(item);
                                    if (cell.Value == 0)
                                    {
                                        cell.Value = XlVariantValue.Empty;
                                    }
                                    cell.Formatting = XlNumberFormat.ShortDate;
                                }
                                else if (itemE.ToString() == "NrKSeF")
                                {
                                    cell.Value = XlVariantValue.FromObject(item);
                                    if (cell.Value == 0) cell.Value = XlVariantValue.Empty;
                                    cell.Formatting = XlNumberFormat.Text;
                                }
                                else
                                {
                                    cell.Value = XlVariantValue.Empty;
                                }
                            }

                            // For fields named in isMoreOne, a false companion "<Name>Specified"
                            // flag blanks the cell; without such a flag, a string that shows as
                            // "0" is blanked instead.
                            if (value != null && isMoreOne(propertyInfo.Name))
                            {
                                var p = settingObject.GetType().GetProperty(propertyInfo.Name + "Specified");
                                if (p == null)
                                {
                                    if (value.GetType().Name == "String")
                                    {
                                        if (cell.Value.TextValue == "0")
                                        {
                                            cell.Value = XlVariantValue.Empty;
                                        }
                                    }
                                }
                                else
                                {
                                    var sv = Convert.ToBoolean(p.GetValue(settingObject, null));
                                    if (!sv)
                                    {
                                        cell.Value = XlVariantValue.Empty;
                                    }
                                }
                            }
                            // Dates are shown as short dates, and a date cell that compares equal
                            // to 0 is blanked.
                            if (value != null && value.GetType().Name == "DateTime")
                            {
                                if (cell.Value == 0)
                                {
                                    cell.Value = XlVariantValue.Empty;
                                }
                                cell.Formatting = XlNumberFormat.ShortDate;
                            }
                            // Decimals have become doubles in normalizeValue, so this covers
                            // monetary values with two decimals.
                            if (value != null && value.GetType().Name == "Double")
                            {
                                cell.Formatting = XlNumberFormat.Number2;
                            }

                            if (value == null)
                            {
                                cell.Value = XlVariantValue.Empty;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lists the fields whose unset or zero value is shown as an empty cell in cellValue; any
        /// other name returns false.
        /// </summary>
        private bool isMoreOne(string fieldName)
        {
            switch (fieldName)
            {
                case "P_4A":
                case "I_42":
                case "P_5A":
                case "P_12":
                case "TT_D":
                case "MR_T":
                case "I_63":
                case "KodWalutyMa":
                case "KodWalutyWinien":
                case "P_12_XII":
                case "TypDokumentu":
                case "DokumentZakupu":
                case "B_MPV_PROWIZJA":
                case "GTU_01":
                case "GTU_11":
                case "GTU_02":
                case "GTU_12":
                case "GTU_03":
                case "GTU_13":
                case "GTU_04":
                case "GTU_05":
                case "GTU_06":
                case "GTU_07":
                case "GTU_08":
                case "GTU_09":
                case "GTU_10":
                case "TT_WNT":
                case "SW":
                case "EE":
                case "TP":
                case "MR_UZ":
                case "B_SPV":
                case "B_SPV_DOSTAWA":
                case "KorektaPodstawyOpodt":
                case "MPP":
                case "IMP":
                case "IED":
                case "WSTO_EE":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Dispatches on the runtime type's short name; for example a decimal 12.5 comes back as
        /// the double 12.5 and an enum listed in typeConvert as its member name.
        /// </summary>
        private object normalizeValue(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            string name = obj.GetType().Name;



            return typeConvert(obj, name);
        }

        /// <summary>
        /// Converts by type name, so callers may pass either a runtime or a declared type. Listed
        /// code and enum types become their ToString text and Decimal becomes double; any name
        /// containing "TMapKonta" also becomes text; everything else passes through unchanged.
        /// </summary>
        private object typeConvert(object obj, string objType)
        {
            if (obj == null)
            {
                return null;
            }

            switch (objType)
            {
                case "TKodKraju":
                case "currCode_Type":
                case "TKodyKrajowUE":
                case "TDowoduZakupu":
                case "MSCountryCode_Type":
                case "JPKFakturaRodzajFaktury":
                case "SByte":
                case "TDowoduSprzedazy":
                case "TKodWaluty":
                    return obj.ToString();

                case "JPKFakturaWierszP_12":
                    // Removes the first four characters when the text contains "Item", so a member
                    // shown as "Item5" becomes "5".
                    if (obj.ToString().Contains("Item"))
                    {
                        return obj.ToString().Remove(0, 4);
                    }
                    else
                    {
                        return obj.ToString();
                    }

                case "Decimal":
                    return Convert.ToDouble(obj);

                case "Integer":
                    return Convert.ToInt32(obj);

                default:
                    if (objType.IndexOf("TMapKonta") != -1)
                    {
                        return obj.ToString();
                    }
                    return obj;
            }
        }

        /// <summary>
        /// Chooses a number format from the value's type, then forces two decimals for any label
        /// containing "K_" or "Podatek" whatever the type; a null value gets no format at all.
        /// </summary>
        private XlCellFormatting getFormatting(object obj, string name)
        {
            XlCellFormatting format = null;
            if (obj == null)
            {
                return format;
            }

            switch (obj.GetType().Name)
            {
                case "Double":
                case "Decimal":
                    format = XlNumberFormat.Number2;
                    break;

                case "DateTime":
                    format = XlNumberFormat.ShortDate;
                    break;
            }

            if (name.Contains("K_") || name.Contains("Podatek"))
            {
                format = XlNumberFormat.Number2;
            }

            return format;
        }
        /// <summary>
        /// Returns the label from sheetNames, or the name itself when there is none; it serves
        /// sheet names, header cells and row labels alike.
        /// </summary>
        private string getSheetName(string name)
        {
            string result;
            if (!sheetNames.TryGetValue(name, out result))
            {
                result = name;
            }
            return result;
        }
    }
}
