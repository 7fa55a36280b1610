/*
 * Home page response built from three lists whose row types are declared below;
 * Home_AssociationModel has the same shape as Home_HotKeyword but is a distinct type, so neither
 * converts to the other implicitly.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class HomePageModel
    {

        public List < Home_Categorys > Categorys { get; set; }
        public List < Home_Mfgs > Mfgs { get; set; }
        public List < Home_HotKeyword > HotKeywords { get; set; }
    }

    public class Home_Categorys
    {
        public int? CategoryID { get; set; }

        public string CategoryName { get; set; }
        public string IconPath { get; set; }
    }


    public class Home_Mfgs
    {
        public int? MfgID { get; set; }
        public string MfgName { get; set; }
    }
    
    public class Home_HotKeyword
    {
        public string Keyword { get; set; }
    }

    /// <summary>
    /// 以下为api返回model
    /// </summary>
    public class Home_AssociationModel
    {
        public string Keyword { get; set; }
    }


}
