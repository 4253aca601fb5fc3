/*
 * Host callbacks for reading active document properties and selecting a parser result's location
 * in the XML document.
 */
namespace Adobe.FrameMaker.FMWPFUtils
{
    public interface IFMUtilsTaskExecuter
    {
        void dosomething();
        int GetActiveDocIntProp(string prop);
        string GetActiveDocStringProp(string prop);
        void SetSelectionOnXmlDoc(ErrorPodListViewNode selectedItem, bool careAboutCurrentSelection = true);
        void MakeFocusedSelectiononXmlDoc(ErrorPodListViewNode selectedItem);
    }
}
