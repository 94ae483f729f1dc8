namespace Rendarex.SelneLor.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Errors
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Errors()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rendarex.SelneLor.Resources.Errors", typeof(Errors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string BadIndex
        {
            get
            {
                return ResourceManager.GetString("BadIndex", resourceCulture);
            }
        }

        internal static string BothPointsMissing
        {
            get
            {
                return ResourceManager.GetString("BothPointsMissing", resourceCulture);
            }
        }

        internal static string ColumnNameNotExist
        {
            get
            {
                return ResourceManager.GetString("ColumnNameNotExist", resourceCulture);
            }
        }

        internal static string CreateLayer
        {
            get
            {
                return ResourceManager.GetString("CreateLayer", resourceCulture);
            }
        }

        internal static string ESTPointsMissing
        {
            get
            {
                return ResourceManager.GetString("ESTPointsMissing", resourceCulture);
            }
        }

        internal static string InvalidNumberOfFields
        {
            get
            {
                return ResourceManager.GetString("InvalidNumberOfFields", resourceCulture);
            }
        }

        internal static string LayerName
        {
            get
            {
                return ResourceManager.GetString("LayerName", resourceCulture);
            }
        }

        internal static string PlIsOpen
        {
            get
            {
                return ResourceManager.GetString("PlIsOpen", resourceCulture);
            }
        }

        internal static string PtDefinedAsEST
        {
            get
            {
                return ResourceManager.GetString("PtDefinedAsEST", resourceCulture);
            }
        }

        internal static string PtDefinedAsPV
        {
            get
            {
                return ResourceManager.GetString("PtDefinedAsPV", resourceCulture);
            }
        }

        internal static string PtInvalid
        {
            get
            {
                return ResourceManager.GetString("PtInvalid", resourceCulture);
            }
        }

        internal static string PtNotBelong
        {
            get
            {
                return ResourceManager.GetString("PtNotBelong", resourceCulture);
            }
        }

        internal static string PVMustBeNextOrBefore
        {
            get
            {
                return ResourceManager.GetString("PVMustBeNextOrBefore", resourceCulture);
            }
        }

        internal static string PVPointsMissing
        {
            get
            {
                return ResourceManager.GetString("PVPointsMissing", resourceCulture);
            }
        }

        internal static string SelFirstPtEst
        {
            get
            {
                return ResourceManager.GetString("SelFirstPtEst", resourceCulture);
            }
        }

        internal static string SelNotAllowed
        {
            get
            {
                return ResourceManager.GetString("SelNotAllowed", resourceCulture);
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Notices
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Notices()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rendarex.SelneLor.Resources.Notices", typeof(Notices).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string FormatNE
        {
            get
            {
                return ResourceManager.GetString("FormatNE", resourceCulture);
            }
        }

        internal static string FormatXY
        {
            get
            {
                return ResourceManager.GetString("FormatXY", resourceCulture);
            }
        }

        internal static string InitCoordX
        {
            get
            {
                return ResourceManager.GetString("InitCoordX", resourceCulture);
            }
        }

        internal static string InitCoordY
        {
            get
            {
                return ResourceManager.GetString("InitCoordY", resourceCulture);
            }
        }

        internal static string MarkSize
        {
            get
            {
                return ResourceManager.GetString("MarkSize", resourceCulture);
            }
        }

        internal static string SelEntity
        {
            get
            {
                return ResourceManager.GetString("SelEntity", resourceCulture);
            }
        }

        internal static string SelFormat
        {
            get
            {
                return ResourceManager.GetString("SelFormat", resourceCulture);
            }
        }

        internal static string SelGridSpace
        {
            get
            {
                return ResourceManager.GetString("SelGridSpace", resourceCulture);
            }
        }

        internal static string SelPt_BottomLeft
        {
            get
            {
                return ResourceManager.GetString("SelPt_BottomLeft", resourceCulture);
            }
        }

        internal static string SelPt_Est
        {
            get
            {
                return ResourceManager.GetString("SelPt_Est", resourceCulture);
            }
        }

        internal static string SelPt_InsCC
        {
            get
            {
                return ResourceManager.GetString("SelPt_InsCC", resourceCulture);
            }
        }

        internal static string SelPt_PV
        {
            get
            {
                return ResourceManager.GetString("SelPt_PV", resourceCulture);
            }
        }

        internal static string SelPt_TopRight
        {
            get
            {
                return ResourceManager.GetString("SelPt_TopRight", resourceCulture);
            }
        }

        internal static string SelViewPort
        {
            get
            {
                return ResourceManager.GetString("SelViewPort", resourceCulture);
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UI_CC_Dialog
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UI_CC_Dialog()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rendarex.SelneLor.Resources.UI_CC_Dialog", typeof(UI_CC_Dialog).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string BtnFinish
        {
            get
            {
                return ResourceManager.GetString("BtnFinish", resourceCulture);
            }
        }

        internal static string BtnInsTable
        {
            get
            {
                return ResourceManager.GetString("BtnInsTable", resourceCulture);
            }
        }

        internal static string BtnSelEst
        {
            get
            {
                return ResourceManager.GetString("BtnSelEst", resourceCulture);
            }
        }

        internal static string BtnSelPol
        {
            get
            {
                return ResourceManager.GetString("BtnSelPol", resourceCulture);
            }
        }

        internal static string BtnSelPV
        {
            get
            {
                return ResourceManager.GetString("BtnSelPV", resourceCulture);
            }
        }

        internal static string ChBoxLabV
        {
            get
            {
                return ResourceManager.GetString("ChBoxLabV", resourceCulture);
            }
        }

        internal static string GrpLab
        {
            get
            {
                return ResourceManager.GetString("GrpLab", resourceCulture);
            }
        }

        internal static string GrpTab
        {
            get
            {
                return ResourceManager.GetString("GrpTab", resourceCulture);
            }
        }

        internal static string Item_Azimut
        {
            get
            {
                return ResourceManager.GetString("Item_Azimut", resourceCulture);
            }
        }

        internal static string Item_Rumbo
        {
            get
            {
                return ResourceManager.GetString("Item_Rumbo", resourceCulture);
            }
        }

        internal static string TagDecimalPres
        {
            get
            {
                return ResourceManager.GetString("TagDecimalPres", resourceCulture);
            }
        }

        internal static string TagEstInicial
        {
            get
            {
                return ResourceManager.GetString("TagEstInicial", resourceCulture);
            }
        }

        internal static string TagLabSize
        {
            get
            {
                return ResourceManager.GetString("TagLabSize", resourceCulture);
            }
        }

        internal static string TagRumboAzimut
        {
            get
            {
                return ResourceManager.GetString("TagRumboAzimut", resourceCulture);
            }
        }

        internal static string TagStep1
        {
            get
            {
                return ResourceManager.GetString("TagStep1", resourceCulture);
            }
        }

        internal static string TagStep2
        {
            get
            {
                return ResourceManager.GetString("TagStep2", resourceCulture);
            }
        }

        internal static string TagStep3
        {
            get
            {
                return ResourceManager.GetString("TagStep3", resourceCulture);
            }
        }

        internal static string TagStep4
        {
            get
            {
                return ResourceManager.GetString("TagStep4", resourceCulture);
            }
        }

        internal static string TagTableTextSize
        {
            get
            {
                return ResourceManager.GetString("TagTableTextSize", resourceCulture);
            }
        }

        internal static string Title_CC
        {
            get
            {
                return ResourceManager.GetString("Title_CC", resourceCulture);
            }
        }
    }
}
