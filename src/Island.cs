/*
 * Handles a click on a chapter island on the world map. Based on the GameObject's exact name, it
 * sets the selected chapter and swaps the chapter-select UI for the chapter map. On a first entry
 * it opens the story intro, and it places the level markers and theme. It then shows the return
 * and collectible buttons and shifts the stamina bar. Every chapter except Island first ignores
 * the click while its child named Image is active. index is reset to 0 on each enable and is not
 * changed in this class, so every index < 1 check below passes.
 */
using UnityEngine;

public class Island : MonoBehaviour
{
    int index;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        index = 0;
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 决定进入哪个章节的
    /// </summary>
    public void IslandClick()
    {
        // An object with any name not matched below does nothing when clicked.
        if (this.gameObject.name == "Island")
        {
           
            // The object named Island selects the Snow chapter and has no locked check.
            EnumManger.intance.sectionType = SectionType.SnowMap;
            UIManger.instance.SectionUIyin();
            UIManger.instance.SnowfieldMapUIXian();
            // The player token is shown first and hidden again only when the intro opens. A result
            // below 1 opens the intro, and SynopsisWaiFinc(1) is called before that.
            int n = StorageInfo.Instance.SynopsisWaiFinc(0);
            UIManger.instance.player.SetActive(true);
            if (n < 1)
            {

                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().GWCPSynopsis.SetActive(true);
                UIManger.instance.player.SetActive(false);

            }



            // In this branch only Starxian depends on index. The marker placement and theme below
            // always run with the literal Snow.
            if (index < 1)
            {
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Starxian();
            }
            BeInCommonUse obj = UIManger.instance.BeInCommonUse.GetComponent< BeInCommonUse >();
            obj.returnBtn.SetActive(true);
            // Adds 100 to the current x on every entry instead of setting a fixed spot, so entries
            // keep adding up. The two-argument Vector3 also sets z to 0.
            obj.StaminaBar.transform.localPosition= new Vector3(obj.StaminaBar.transform.localPosition.x + 100,
                                                                                                              obj.StaminaBar.transform.localPosition.y);

            obj.CollectibleBtn.SetActive(true);
            // Passes Snow directly because this object's name, Island, is not the chapter string.
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().posguan("Snow");
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ResThemeFinc("Snow");
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().snowbgPos();
        }
        else if(this.gameObject.name == "Ocean")
        {
            
            //判断该大关卡是否能点击
            if (transform.Find("Image").gameObject.activeSelf)
            {
                // An active Image child marks the chapter as locked, so the click ends before any
                // state changes.
                return;
            }
            // The remaining chapter branches repeat these steps and differ only in the chapter
            // value they set.
            EnumManger.intance.sectionType = SectionType.Ocean;
            UIManger.instance.SectionUIyin();
            UIManger.instance.SnowfieldMapUIXian();
            // Works like the Snow branch, except that the intro opens the shared Synopsiswai panel
            // and also calls JQWaiFinc(1).
            int n = StorageInfo.Instance.SynopsisWaiFinc(0);
            UIManger.instance.player.SetActive(true);
            if (n < 1)
            {

                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
                UIManger.instance.player.SetActive(false);

            }

            BeInCommonUse obj = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
            // Unlike the Snow branch, marker placement and theme run only inside the index check.
            // They receive the object name, which matches the string SectionFinc returns for the
            // chapter.
            if (index < 1)
            {
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Starxian();
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().posguan(this.gameObject.name);
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ResThemeFinc(this.gameObject.name);
            }
            
            obj.returnBtn.SetActive(true);
            // The same cumulative 100-unit shift to the right as in the Snow branch, with z reset
            // to 0.
            obj.StaminaBar.transform.localPosition = new Vector3(obj.StaminaBar.transform.localPosition.x + 100,
                                                                                                    obj.StaminaBar.transform.localPosition.y);

            obj.CollectibleBtn.SetActive(true);

            // snowbgPos is called for every chapter, not only Snow.
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().snowbgPos();
        }
        else if (this.gameObject.name == "Jungle")
        {
            //判断该大关卡是否能点击
            if (transform.Find("Image").gameObject.activeSelf)
            { return; }
            // Same steps as the Ocean branch, for the jungle chapter.
            EnumManger.intance.sectionType = SectionType.JungleMap;
            UIManger.instance.SectionUIyin();
            UIManger.instance.SnowfieldMapUIXian();
            int n = StorageInfo.Instance.SynopsisWaiFinc(0);
            UIManger.instance.player.SetActive(true);
            if (n < 1)
            {

                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
                UIManger.instance.player.SetActive(false);

            }

            BeInCommonUse obj = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
            if (index < 1)
            {
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Starxian();
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().posguan(this.gameObject.name);
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ResThemeFinc(this.gameObject.name);
            }
            obj.returnBtn.SetActive(true);
            obj.StaminaBar.transform.localPosition = new Vector3(obj.StaminaBar.transform.localPosition.x + 100,
                                                                                                    obj.StaminaBar.transform.localPosition.y);

            obj.CollectibleBtn.SetActive(true);
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().snowbgPos();
        }
        else if (this.gameObject.name == "Desert")
        {
            //判断该大关卡是否能点击
            if (transform.Find("Image").gameObject.activeSelf)
            { return; }
            // Same steps as the Ocean branch, for the desert chapter.
            EnumManger.intance.sectionType = SectionType.DesertMap;
            UIManger.instance.SectionUIyin();
            UIManger.instance.SnowfieldMapUIXian();
            int n = StorageInfo.Instance.SynopsisWaiFinc(0);
            UIManger.instance.player.SetActive(true);
            if (n < 1)
            {

                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
                UIManger.instance.player.SetActive(false);

            }

            BeInCommonUse obj = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
            if (index < 1)
            {
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Starxian();
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().posguan(this.gameObject.name);
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ResThemeFinc(this.gameObject.name);
            }
            obj.returnBtn.SetActive(true);
            obj.StaminaBar.transform.localPosition = new Vector3(obj.StaminaBar.transform.localPosition.x + 100,
                                                                                                    obj.StaminaBar.transform.localPosition.y);

            obj.CollectibleBtn.SetActive(true);

            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().snowbgPos();
        }
        else if (this.gameObject.name == "City")
        {
            //判断该大关卡是否能点击
            if (transform.Find("Image").gameObject.activeSelf)
            { return; }
            // Same steps as the Ocean branch, for the city chapter.
            EnumManger.intance.sectionType = SectionType.CityMap;
            UIManger.instance.SectionUIyin();
            UIManger.instance.SnowfieldMapUIXian();
            int n = StorageInfo.Instance.SynopsisWaiFinc(0);
            UIManger.instance.player.SetActive(true);
            if (n < 1)
            {

                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
                UIManger.instance.player.SetActive(false);

            }

            BeInCommonUse obj = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
            if (index < 1)
            {
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Starxian();
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().posguan(this.gameObject.name);
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ResThemeFinc(this.gameObject.name);
            }
            obj.returnBtn.SetActive(true);
            obj.StaminaBar.transform.localPosition = new Vector3(obj.StaminaBar.transform.localPosition.x + 100,
                                                                                                    obj.StaminaBar.transform.localPosition.y);

            obj.CollectibleBtn.SetActive(true);

            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().snowbgPos();
        }
    }
}
