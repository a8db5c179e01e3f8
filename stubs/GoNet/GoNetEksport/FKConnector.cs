// Stands in for the GoNet export framework's connector base (GoNetEksport.FKConnector): the link
// to the outside (FK) program, given the same configuration and logger as the export app.
using GoNetCommon;
using GoNetCommon.Entities;

namespace GoNetEksport
{
    public abstract class FKConnector
    {
        public Ekspkonf Ekspkonf { get; set; }
        public Konfimport Konfimport { get; set; }
        public Log L { get; set; }
    }
}
