using System;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.SettingItems;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    /// <summary>
    /// Dostępne kolumny w tabelach. 
    /// Klucz: menuId, klasa listy (DataSource), klasa elementu listy (CurrentElement). Każdy oddzielony przecinkiem
    /// Wartość: 0 - widoczna, 1 - niewidoczna, 2 - nie ustawiona (domyślna)
    /// </summary>
    public class ColumnVisibilitySetting : ICustomizationSettings, IApplicable
    {
        Dictionary<string, string> _dict;
        public Dictionary<string, string> Settings { get => _dict; set => _dict = value; }//przypisanie _settings
        public string DefaultValue => "2";
        public CustomSettingId SettingId => CustomSettingId.ColumnVisibility;//ustawienie id dla ustwaienia
        public bool CanEdit(System.Windows.Forms.Control ctr)//odrzucenie możliwości edytowania
        {
            return false;
        }
        public bool Global => false;
        public void Apply(ICustomizableView customizableView) //zastosowywanie ustawień
        {
            var settingList = new SettingColumnCollection();//nowa kolekcja
            foreach (var pair in _dict)//iteracja po ustawieniach
            {
                var splitedKey = pair.Key.Split(',');//ustawienie menuid, ListType oraz currentElementType
                // Keys that do not split into exactly three parts are skipped silently, for
                // example when one part itself holds a comma. Entries set to "2" add nothing.
                if (splitedKey.Length == 3 && pair.Value != DefaultValue)//jeżeli nie zawiera i nie jestdomyślna wartość - nie nakładaj filtra
                {
                    // Only "1" gives true. "0" or any other non-default text gives false.
                    var value = pair.Value == "1";
                    // Existing nodes are reused, so "5,A,B"="0" and "5,A,C"="1" build one branch
                    // {5:{A:{B:false,C:true}}}.
                    settingList.AddIfNotContains(splitedKey[0]).AddIfNotContains(splitedKey[1]).AddIfNotContains(splitedKey[2]).Value = value;//dodaj jeżeli nie zawiera wcześniej {menuid: { listtype: { itemttype: true/false } }}
                }
            }
            // Changed is passed once and then cleared, so a later Apply reports no change until it
            // is set again.
            customizableView.ApplyColumnVisibilitySettings(settingList, Changed);
            Changed = false;
        }
        public bool Changed { get; set; }
        public ColumnVisibilitySetting()
        {
            _dict = new Dictionary<string, string>();
            Changed = false;
        }
    }
}
