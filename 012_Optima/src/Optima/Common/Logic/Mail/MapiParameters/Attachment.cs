namespace Optima.Common.Logic.Mail.MapiParameters
{
    /// <summary>
    /// Attachment reprezentuje struktured Mapi MapiParameters.Attachment, ktora określa załaczniki w wysyłanym email'u
    /// </summary>
    public class Attachment
    {

        private string _path;
        /// <remarks/>
        public string Path
        {
            get
            {
                return this._path;
            }
            set
            {
                this._path = value;
            }
        }
        /// <summary>
        /// Nazwa widoczna w emailu
        /// </summary>
        private string _name;

        /// <remarks/>
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }
}
