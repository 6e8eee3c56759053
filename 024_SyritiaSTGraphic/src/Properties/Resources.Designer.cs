namespace Syritia.ST.Graphic.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Syritia.ST.Graphic.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddComment {
            get {
                return ResourceManager.GetString("AddComment", resourceCulture);
            }
        }
        
        internal static string Certified {
            get {
                return ResourceManager.GetString("Certified", resourceCulture);
            }
        }
        
        internal static string CertifyError {
            get {
                return ResourceManager.GetString("CertifyError", resourceCulture);
            }
        }
        
        internal static string ClosingNetwork {
            get {
                return ResourceManager.GetString("ClosingNetwork", resourceCulture);
            }
        }
        
        internal static string Coil {
            get {
                return ResourceManager.GetString("Coil", resourceCulture);
            }
        }
        
        internal static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        internal static string ConnectionBetweenNetworksNotPossible {
            get {
                return ResourceManager.GetString("ConnectionBetweenNetworksNotPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionBetweenTheseTypesNotPossible {
            get {
                return ResourceManager.GetString("ConnectionBetweenTheseTypesNotPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionBetweenTwoInputsNotPossible {
            get {
                return ResourceManager.GetString("ConnectionBetweenTwoInputsNotPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionBetweenTwoOutputsNotPossible {
            get {
                return ResourceManager.GetString("ConnectionBetweenTwoOutputsNotPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionBetweenUnsaveAndSaveTypesNotPossible {
            get {
                return ResourceManager.GetString("ConnectionBetweenUnsaveAndSaveTypesNotPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionPossible {
            get {
                return ResourceManager.GetString("ConnectionPossible", resourceCulture);
            }
        }
        
        internal static string ConnectionToItselfNotPossible {
            get {
                return ResourceManager.GetString("ConnectionToItselfNotPossible", resourceCulture);
            }
        }
        
        internal static string Connector {
            get {
                return ResourceManager.GetString("Connector", resourceCulture);
            }
        }
        
        internal static string Contact {
            get {
                return ResourceManager.GetString("Contact", resourceCulture);
            }
        }
        
        internal static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        internal static string CRCAbortTransaction {
            get {
                return ResourceManager.GetString("CRCAbortTransaction", resourceCulture);
            }
        }
        
        internal static string CRCCalculationError {
            get {
                return ResourceManager.GetString("CRCCalculationError", resourceCulture);
            }
        }
        
        internal static string CRCNetworkAbortTransaction {
            get {
                return ResourceManager.GetString("CRCNetworkAbortTransaction", resourceCulture);
            }
        }
        
        internal static string CRCNetworkCheckError {
            get {
                return ResourceManager.GetString("CRCNetworkCheckError", resourceCulture);
            }
        }
        
        internal static string CRCNetworkFinishTransaction {
            get {
                return ResourceManager.GetString("CRCNetworkFinishTransaction", resourceCulture);
            }
        }
        
        internal static string CrcRedo {
            get {
                return ResourceManager.GetString("CrcRedo", resourceCulture);
            }
        }
        
        internal static string CRCStartTransaction {
            get {
                return ResourceManager.GetString("CRCStartTransaction", resourceCulture);
            }
        }
        
        internal static string CrcUndo {
            get {
                return ResourceManager.GetString("CrcUndo", resourceCulture);
            }
        }
        
        internal static string Cross {
            get {
                return ResourceManager.GetString("Cross", resourceCulture);
            }
        }
        
        internal static string Cut {
            get {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }
        
        internal static string DebugDialog {
            get {
                return ResourceManager.GetString("DebugDialog", resourceCulture);
            }
        }
        
        internal static string DeleteNetwork {
            get {
                return ResourceManager.GetString("DeleteNetwork", resourceCulture);
            }
        }
        
        internal static string Diag_Input {
            get {
                return ResourceManager.GetString("Diag_Input", resourceCulture);
            }
        }
        
        internal static string Diag_Output {
            get {
                return ResourceManager.GetString("Diag_Output", resourceCulture);
            }
        }
        
        internal static string Dot {
            get {
                return ResourceManager.GetString("Dot", resourceCulture);
            }
        }
        
        internal static string DoubleWritten {
            get {
                return ResourceManager.GetString("DoubleWritten", resourceCulture);
            }
        }
        
        internal static string Duplicate {
            get {
                return ResourceManager.GetString("Duplicate", resourceCulture);
            }
        }
        
        internal static string Duplicate_Outputs {
            get {
                return ResourceManager.GetString("Duplicate_Outputs", resourceCulture);
            }
        }
        
        internal static string EditorProperties {
            get {
                return ResourceManager.GetString("EditorProperties", resourceCulture);
            }
        }
        
        internal static string ExecutionOrder {
            get {
                return ResourceManager.GetString("ExecutionOrder", resourceCulture);
            }
        }
        
        internal static string ExplizitFeedback {
            get {
                return ResourceManager.GetString("ExplizitFeedback", resourceCulture);
            }
        }
        
        internal static string ExplizitFeedbackNotAllowed {
            get {
                return ResourceManager.GetString("ExplizitFeedbackNotAllowed", resourceCulture);
            }
        }
        
        internal static string Font {
            get {
                return ResourceManager.GetString("Font", resourceCulture);
            }
        }
        
        internal static string Frame {
            get {
                return ResourceManager.GetString("Frame", resourceCulture);
            }
        }
        
        internal static string FreeStyle {
            get {
                return ResourceManager.GetString("FreeStyle", resourceCulture);
            }
        }
        
        internal static string FunctionBlock {
            get {
                return ResourceManager.GetString("FunctionBlock", resourceCulture);
            }
        }
        
        internal static string GraphView {
            get {
                return ResourceManager.GetString("GraphView", resourceCulture);
            }
        }
        
        internal static string Grid {
            get {
                return ResourceManager.GetString("Grid", resourceCulture);
            }
        }
        
        internal static string GridHeaders {
            get {
                return ResourceManager.GetString("GridHeaders", resourceCulture);
            }
        }
        
        internal static string GridStyle {
            get {
                return ResourceManager.GetString("GridStyle", resourceCulture);
            }
        }
        
        internal static string Jump {
            get {
                return ResourceManager.GetString("Jump", resourceCulture);
            }
        }
        
        internal static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        internal static string LeftPowerRail {
            get {
                return ResourceManager.GetString("LeftPowerRail", resourceCulture);
            }
        }
        
        internal static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }
        
        internal static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        internal static string MergeNetworks {
            get {
                return ResourceManager.GetString("MergeNetworks", resourceCulture);
            }
        }
        
        internal static string Negated {
            get {
                return ResourceManager.GetString("Negated", resourceCulture);
            }
        }
        
        internal static string NetworkComment {
            get {
                return ResourceManager.GetString("NetworkComment", resourceCulture);
            }
        }
        
        internal static string NetworkNumber {
            get {
                return ResourceManager.GetString("NetworkNumber", resourceCulture);
            }
        }
        
        internal static string NoLinkableObjectFound {
            get {
                return ResourceManager.GetString("NoLinkableObjectFound", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NormallyClosed {
            get {
                return ResourceManager.GetString("NormallyClosed", resourceCulture);
            }
        }
        
        internal static string NormallyOpened {
            get {
                return ResourceManager.GetString("NormallyOpened", resourceCulture);
            }
        }
        
        internal static string NotConnectedObjects {
            get {
                return ResourceManager.GetString("NotConnectedObjects", resourceCulture);
            }
        }
        
        internal static string ObjectNumbers {
            get {
                return ResourceManager.GetString("ObjectNumbers", resourceCulture);
            }
        }
        
        internal static string OnlineToggle {
            get {
                return ResourceManager.GetString("OnlineToggle", resourceCulture);
            }
        }
        
        internal static string Opaque {
            get {
                return ResourceManager.GetString("Opaque", resourceCulture);
            }
        }
        
        internal static string OverlappingNetworks {
            get {
                return ResourceManager.GetString("OverlappingNetworks", resourceCulture);
            }
        }
        
        internal static string Overview {
            get {
                return ResourceManager.GetString("Overview", resourceCulture);
            }
        }
        
        internal static string PageFormatString {
            get {
                return ResourceManager.GetString("PageFormatString", resourceCulture);
            }
        }
        
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        internal static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        internal static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }
        
        internal static string RightPowerRail {
            get {
                return ResourceManager.GetString("RightPowerRail", resourceCulture);
            }
        }
        
        internal static string RouteAll {
            get {
                return ResourceManager.GetString("RouteAll", resourceCulture);
            }
        }
        
        internal static string Safe_Input {
            get {
                return ResourceManager.GetString("Safe_Input", resourceCulture);
            }
        }
        
        internal static string Safe_Output {
            get {
                return ResourceManager.GetString("Safe_Output", resourceCulture);
            }
        }
        
        internal static string SafeNetworkAbove {
            get {
                return ResourceManager.GetString("SafeNetworkAbove", resourceCulture);
            }
        }
        
        internal static string SafeNetworkBelow {
            get {
                return ResourceManager.GetString("SafeNetworkBelow", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        internal static string ShortCircuitNotPossible {
            get {
                return ResourceManager.GetString("ShortCircuitNotPossible", resourceCulture);
            }
        }
        
        internal static string SplitNetwork {
            get {
                return ResourceManager.GetString("SplitNetwork", resourceCulture);
            }
        }
        
        internal static string UnknownObjectType {
            get {
                return ResourceManager.GetString("UnknownObjectType", resourceCulture);
            }
        }
        
        internal static string UnlockQuestion {
            get {
                return ResourceManager.GetString("UnlockQuestion", resourceCulture);
            }
        }
        
        internal static string Unsafe_Input {
            get {
                return ResourceManager.GetString("Unsafe_Input", resourceCulture);
            }
        }
        
        internal static string Unsafe_Output {
            get {
                return ResourceManager.GetString("Unsafe_Output", resourceCulture);
            }
        }
        
        internal static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        internal static string ZoomIn {
            get {
                return ResourceManager.GetString("ZoomIn", resourceCulture);
            }
        }
        
        internal static string ZoomOut {
            get {
                return ResourceManager.GetString("ZoomOut", resourceCulture);
            }
        }
    }
}
