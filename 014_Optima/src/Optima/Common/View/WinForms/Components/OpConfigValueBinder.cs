/*
 * Lets the WinForms designer attach three extra properties (ConfigKey, ConfigValueType and
 * ConfigSource) to edit-value controls, and later copies each control's EditValue to and from
 * configuration storage. Each property is kept per control in its own strategy store, and the
 * three stores receive the same BeginInit/EndInit and Dispose calls. SaveConfigSettings and
 * LoadConfigSettings walk the controls held in the key store's Values. For each control they read
 * its source and value type, then pick the storage form: an int, a Clarion date string or a plain
 * string. The value goes to a ConfigAccess object, a registry resolver or the current-config
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.Logic.Config;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Control = System.Windows.Forms.Control;

namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Each ProvideProperty name matches a public Get&lt;Name&gt;/Set&lt;Name&gt; pair below, and
    /// the designer locates those methods by that naming pattern.
    /// </summary>
    [ProvideProperty( "ConfigValueType", typeof ( Control ) )]
    [ProvideProperty( "ConfigKey", typeof ( Control ) )]
    [ProvideProperty( "ConfigSource", typeof ( Control ) )]
    public class OpConfigValueBinder : Component, IExtenderProvider, ISupportInitialize
    {
        /// <summary>
        /// Per-control config keys, with an empty string as the default.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, string>
            _configKeysProvider = new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, string>( string.Empty, false );

        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, ConfigValueType> _configValueTypes =
                new ExtenderProviderSerializationDecisionMakingStrategy
                    <IEditValueControl, ConfigValueType>( ConfigValueType.Default, false );

        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, ConfigSource> _configSources =
                new ExtenderProviderSerializationDecisionMakingStrategy
                    <IEditValueControl, ConfigSource>( ConfigSource.ConfigObject, false );

        private readonly RegistryParameterResolver _registryParameterResolver;

        public OpConfigValueBinder()
        {
            _registryParameterResolver = new RegistryParameterResolver();
        }        

        /// <summary>
        /// Only controls implementing IEditValueControl receive the properties, and those marked
        /// with IInsensitiveToExtenderProvider are excluded even then.
        /// </summary>
        public bool CanExtend( object extendee )
        {
            return extendee is IEditValueControl &&
                !( extendee is IInsensitiveToExtenderProvider );
        }
        /// <summary>
        /// Designer-generated code calls BeginInit and EndInit around its property assignments, so
        /// each store is told the same thing here.
        /// </summary>
        public void BeginInit()
        {
            _configKeysProvider.BeginInit();
            _configValueTypes.BeginInit();            
            _configSources.BeginInit();
        }

        public void EndInit()
        {
            _configKeysProvider.EndInit();
            _configValueTypes.EndInit();            
            _configSources.EndInit();
        }

        [DefaultValue( "" )]
        [Description( "Klucz, pod którym EditValue jest zapamiętywane w konfiguracji" )]
        [Category( "Config" )]
        [DisplayName( "ConfigKey" )]
        public string GetConfigKey(Control control)
        {
            // The cast yields null for a Control that does not implement IEditValueControl, and
            // the store receives that null.
            return _configKeysProvider.GetValue( control as IEditValueControl );
        }

        public void SetConfigKey( Control control, string configKey )
        {
            _configKeysProvider.SetValue( control as IEditValueControl, configKey );
        }

        [DefaultValue( ConfigValueType.Default )]
        [Description( "Typ wartości ustawienia konfiguracji" )]
        [Category( "Config" )]
        [DisplayName( "ConfigValueType" )]
        public ConfigValueType GetConfigValueType( Control control )
        {
            return _configValueTypes.GetValue( control as IEditValueControl );
        }

        public void SetConfigValueType( Control control, ConfigValueType valueType )
        {
            _configValueTypes.SetValue( control as IEditValueControl, valueType );
        }

        [DefaultValue( ConfigSource.ConfigObject )]
        [DisplayName( "ConfigSource" )]
        [Description( "Źródło danych dla ustawienia konfiguracji" )]
        [Category( "Config" )]
        public ConfigSource GetConfigSource( Control control )
        {
            return _configSources.GetValue( control as IEditValueControl );
        }

        public void SetConfigSource( Control control, ConfigSource configSource )
        {
            _configSources.SetValue( control as IEditValueControl, configSource );
        }
        
        /// <summary>
        /// The key string stored for each control is the configuration entry name, and the
        /// control's EditValue is the value written under it.
        /// </summary>
        public void SaveConfigSettings( global::Optima.Common.ConfigAccess configAccess )
        {
            foreach ( KeyValuePair<IEditValueControl,string> control in _configKeysProvider.Values )
            {
                var key = control.Key;
                var value = control.Value;             
                var configSource = GetConfigSource( control.Key as Control );
                var valueType = GetConfigValueType( control.Key as Control );
                var editValue = key.EditValue;
                // Worked out once before branching because both the ConfigObject and Registry
                // branches need it.
                var shouldStoreAsInt = ShouldStoreAsInt( key, valueType );

                if ( configSource == ConfigSource.ConfigObject )                
                {
                    if ( shouldStoreAsInt )
                    {
                        // Convert.ToInt32 maps a null EditValue to 0 and a boolean true to 1, so a
                        // checked OpCheckBox is saved as 1.
                        configAccess.SetValue( value, Convert.ToInt32(editValue) );
                    }
                    else if ( valueType == ConfigValueType.DateTime )
                    {
                        // A null EditValue is stored as an empty string. Otherwise EditValue must
                        // hold a DateTime here, and unboxing throws on any other type.
                        configAccess.SetValue( value, editValue == null ? string.Empty : ((DateTime)editValue).ToClarionString(false) );
                    }
                    else
                    {
                        // Convert.ToString turns a null EditValue into an empty string.
                        configAccess.SetValue(value, Convert.ToString(editValue));
                    }                    
                }
                else if ( configSource == ConfigSource.Registry )
                {
                    if ( shouldStoreAsInt )
                    {
                        // The Registry branch has no DateTime case, so a date takes the string
                        // path below.
                        _registryParameterResolver.SetValue( value, Convert.ToInt32( editValue ) );
                    }
                    else
                    {
                        _registryParameterResolver.SetValue( value, Convert.ToString( editValue ) );
                    }
                }
                else if ( configSource == ConfigSource.CurrentConfigObject )
                {
                    // EditValue is passed through unconverted, whatever its type.
                    configAccess.SetDefaultCurrentValue( value, editValue);
                }                
            }
        }

        /// <summary>
        /// Returns true for an explicit Int32 type, or for the Default type on the listed control
        /// kinds. For example, OpDropDown with Default gives true, while the same OpDropDown set to
        /// DateTime gives false.
        /// </summary>
        private bool ShouldStoreAsInt( IEditValueControl control, ConfigValueType valueType )
        {
            return valueType == ConfigValueType.Int32 ||
                ( valueType == ConfigValueType.Default && ( control is OpCheckBox || control is OpRadioGroup ||
                    control is OpDropDown || control is Optima.Common.View.WinForms.Lookups.OpLookupControl || control is OpMultiColumnDropDown || control is OpGroup ) );
        }

        /// <summary>
        /// Mirrors SaveConfigSettings branch by branch, so a key saved in one form is read back in
        /// the same form.
        /// </summary>
        public void LoadConfigSettings( global::Optima.Common.ConfigAccess configAccess )
        {            
            foreach ( KeyValuePair<IEditValueControl,string> control in _configKeysProvider.Values )
            {
                var key = control.Key;
                var value = control.Value;                
	            var configSource = GetConfigSource( control.Key as Control );
                var valueType = GetConfigValueType( control.Key as Control );
                var shouldStoreAsInt = ShouldStoreAsInt( key, valueType );

                if ( configSource == ConfigSource.ConfigObject )
                {
                    if ( shouldStoreAsInt )
                    {
                        SetControlValue( key, configAccess.GetIntValue( value ) );                        
                    }
                    else if ( valueType == ConfigValueType.DateTime )
                    {
                        var strDateTime = configAccess.GetValue( value );
                        // The text is expected to hold the Clarion number written by
                        // ToClarionString(false) in SaveConfigSettings.
                        SetControlDateTimeValue(key, strDateTime);
                    }
                    else
                    {
                        SetControlValue( key, configAccess.GetValue( value ) );
                    }                    
                }
                else if ( configSource == ConfigSource.Registry )
                {
                    // Only one GetValue call runs, chosen by the condition. Convert.ToInt32 turns
                    // a null result into 0 and throws on non-numeric text.
                    SetControlValue( key, shouldStoreAsInt ? Convert.ToInt32( _registryParameterResolver.GetValue( value ) ) : Convert.ToString( _registryParameterResolver.GetValue( value ) ) );
                }
                else if ( configSource == ConfigSource.CurrentConfigObject )
                {
                    // Int-typed controls read through the int accessor, and all others take the
                    // untyped default value.
                    if (shouldStoreAsInt )
	                    SetControlValue(key, configAccess.GetDefaultCurrentIntValue(value));
                    else
                        SetControlValue(key, configAccess.GetDefaultCurrentValue(value));
                }                
            }
        }

        /// <summary>
        /// Text that does not parse as an integer, including an empty string, leaves the control's
        /// EditValue unchanged.
        /// </summary>
        private void SetControlDateTimeValue(IEditValueControl control, string strDateTime)
        {
            int clarionDateValue;
            if (int.TryParse(strDateTime, out clarionDateValue))
            {
                control.EditValue = clarionDateValue.ToDateTimeFromClarion();
            }            
        }

        /// <summary>
        /// Exposes the controls in the key store, the same set that Save and Load iterate over.
        /// </summary>
        public IEnumerable<IEditValueControl> TrackChangesControls
        {
            get
            {
                return _configKeysProvider.Values.Keys;
            }
        }

        /// <summary>
        /// The designer finds ShouldSerialize&lt;Name&gt; methods by name, even when they are
        /// private. A null control is never serialized.
        /// </summary>
        private bool ShouldSerializeConfigKey( IEditValueControl control )
        {
            return control != null && _configKeysProvider.ShouldSerializeValue( control );
        }

        private bool ShouldSerializeConfigValueType( IEditValueControl control )
        {
            return control != null && _configValueTypes.ShouldSerializeValue( control );
        }

        private bool ShouldSerializeConfigSource( IEditValueControl control )
        {
            return control != null && _configSources.ShouldSerializeValue( control );
        }       

        /// <summary>
        /// The designer finds Reset&lt;Name&gt; methods by name, and a null control is ignored.
        /// </summary>
        private void ResetConfigKey( IEditValueControl control )
        {
            if ( control != null )
            {
                _configKeysProvider.ResetValue( control );
            }
        }
        private void ResetConfigValueType( IEditValueControl control )
        {
            if ( control != null )
            {
                _configValueTypes.ResetValue( control );
            }
        }
        private void ResetConfigSource( IEditValueControl control )
        {
            if ( control != null )
            {
                _configSources.ResetValue( control );
            }
        }

        /// <summary>
        /// A null value is skipped, so the control keeps its current EditValue instead of being
        /// cleared.
        /// </summary>
        private void SetControlValue( IEditValueControl control, object value)
        {
            if (value != null)
            {
                control.EditValue = value;
            }
        }

        /// <summary>
        /// The three stores are disposed only on an explicit Dispose call, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _configKeysProvider.Dispose();
                _configValueTypes.Dispose(); ;                
                _configSources.Dispose();
            }
        }
    }
}
