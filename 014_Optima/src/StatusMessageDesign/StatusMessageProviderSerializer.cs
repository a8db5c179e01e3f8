/*
 * Extends Windows Forms designer code generation for an OpStatusMessageProvider. The serializer
 * found for the provider's base type emits the usual statements first; this code then appends a
 * comment header and a SetStatusMessage call for each eligible control in the design container.
 * Each message text is stored as a resource, and the generated call reads it back through
 * GetString on a "resources" variable, so the designer code holds only the resource key.
 */
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.View.WinForms.Components;

using IInnerControlHost = InnerControls.IInnerControlHost;
namespace StatusMessageDesign {
    class StatusMessageProviderSerializer : CodeDomSerializer {
        public override object Serialize(IDesignerSerializationManager manager, object value) {
            OpStatusMessageProvider statusMessageProvider = (OpStatusMessageProvider)value;
            // The base type's serializer produces the standard component code; if none is found,
            // or it returns something other than a statement collection, nothing at all is emitted
            // for the provider.
            CodeDomSerializer baseSerializer = manager.GetSerializer(typeof(OpStatusMessageProvider).BaseType, typeof(CodeDomSerializer)) as CodeDomSerializer;
            object codeObject = (baseSerializer != null) ? baseSerializer.Serialize(manager, value) : null;

            CodeStatementCollection statements = codeObject as CodeStatementCollection;
            if(statements == null) return null;

            statements.Add(new CodeCommentStatement(string.Empty));
            statements.Add(new CodeCommentStatement(statusMessageProvider.Site.Name));
            statements.Add(new CodeCommentStatement(string.Empty));
            // This cast assumes the manager supplies an IDesignerHost.
            IDesignerHost designerHost = (IDesignerHost)manager.GetService(typeof(IDesignerHost));
            ComponentCollection components = designerHost.Container.Components;

            GenerateStatusMessageForComponents(statusMessageProvider, manager, components, statements);
            return statements;
        }
        private void GenerateStatusMessageForComponents(OpStatusMessageProvider statusMessageProvider, IDesignerSerializationManager manager, ComponentCollection components, CodeStatementCollection statements) {
            Control control;

            foreach(IComponent component in components) {
                // Components the provider cannot extend, and non-controls below, get no call.
                if(!statusMessageProvider.CanExtend(component))
                    continue;

                control = component as Control;
                if(control == null)
                    continue;

                IInnerControlHost innerControl = control as IInnerControlHost;
                // An inner control host can opt out through
                // ShouldSerializeStatusMessageForInnerControl.
                if(innerControl != null && !innerControl.ShouldSerializeStatusMessageForInnerControl)
                    continue;

                // A form is referenced as this and keyed as plain "StatusMessage". Other controls
                // need a site name: a control named okButton gives this.okButton and the key
                // "okButton.StatusMessage".
                bool isReflectionForm = control is System.Windows.Forms.Form;
                string name = string.Empty;
                if(!isReflectionForm) {
                    name = control.Site?.Name;
                    if(string.IsNullOrEmpty(name))
                        continue;
                }
                string statusMessage = statusMessageProvider.GetStatusMessage(control);

                // Empty messages are skipped, so neither a resource nor a call is generated for
                // them.
                if(string.IsNullOrEmpty(statusMessage))
                    continue;

                CodeExpression thisExpression = new CodeThisReferenceExpression();
                CodeExpression codeExpression = isReflectionForm
                    ? thisExpression
                    : new CodeFieldReferenceExpression(thisExpression, name);

                string resxName = isReflectionForm ? "StatusMessage" : $"{name}.StatusMessage";
                SerializeResource(manager, resxName, statusMessage);

                var argsCodeExpression = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("resources"), "GetString");
                argsCodeExpression.Parameters.Add(new CodePrimitiveExpression(resxName));

                // Generated shape: provider.SetStatusMessage(this.okButton,
                // resources.GetString("okButton.StatusMessage")).
                var codeExressionMP = new CodeMethodInvokeExpression(SerializeToExpression(manager, statusMessageProvider), "SetStatusMessage");
                codeExressionMP.Parameters.Add(codeExpression);
                codeExressionMP.Parameters.Add(argsCodeExpression);

                statements.Add(codeExressionMP);
            }
        }
    }
}
