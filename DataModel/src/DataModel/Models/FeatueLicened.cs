/*
 * Lists licensable features; lowercase none is 0 and is the default value.
 */
namespace DataModel.Models
{
    public enum FeatueLicened { none, eJudge, TabletServer, eCheckin }

}
