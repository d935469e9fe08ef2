/*
 * Edit-mode tool that sets up one skill slot and draws link graphics to the slots listed as its
 * dependencies. On each EditUpdate, Validation runs first. It clears the texts, takes the
 * background from the Configurator by slot type, renames the object after its ability, shows the
 * "off" card sprite, finds the links parent and toggles the text objects. CreateDependencyLogic
 * then handles each complete dependency. It either spawns a link prefab stretched and rotated
 * between the two endpoints, or repositions, renames and re-skins the existing one.
 * EnableActivation and DeActivation reset the linkCreated flags that choose between those two
 * paths.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SlotEditInitializer : EditModeBaseClass
{
    /// <summary>
    /// Must be assigned beforehand, because Validation reads it before reassigning it from this
    /// GameObject.
    /// </summary>
    [SerializeField] private SlotIdentifier slotIdentifier;

    public Configurator configuratorLink;

    #region Unity Functions
    protected override void EditUpdate()
    {
        base.EditUpdate();
        Validation();
        CreateDependencyLogic();

        if (debugMode)
        {
            Debug.Log(gameObject.name + " has been updated\n");
        }
    }
    #endregion

    private void Validation()
    {
        slotIdentifier.slotPrefabReferences.textType1.text = string.Empty;
        slotIdentifier.slotPrefabReferences.textType2_1.text = string.Empty;
        slotIdentifier.slotPrefabReferences.textType2_2.text = string.Empty;

        // The slot type enum's value indexes slotTypeSprite, so the array needs an entry for each
        // type; a null entry keeps the current sprite.
        if (configuratorLink.generalSettings.slotTypeSprite[(int)slotIdentifier.slotInstanceReferences.slotType] != null)
        {
            gameObject.GetComponent<Image>().sprite = configuratorLink.generalSettings.slotTypeSprite[(int)slotIdentifier.slotInstanceReferences.slotType];
        }

        // The ability name becomes the object name, which the generated link names then reuse.
        gameObject.name = slotIdentifier.slotInstanceReferences.abilityCard.ToString();
        slotIdentifier = gameObject.GetComponent<SlotIdentifier>();

        if(slotIdentifier.slotInstanceReferences.cardSpriteOff != null)
        {
            slotIdentifier.slotPrefabReferences.cardImageReference.sprite = slotIdentifier.slotInstanceReferences.cardSpriteOff;
        }
        else
        {
            slotIdentifier.slotPrefabReferences.cardImageReference.sprite = null;
        }

        if (transform != null)
        {
            if (transform.parent != null)
            {
                if (transform.parent.parent != null)
                {
                    if(slotIdentifier.slotInstanceReferences.linksParentReference == null)
                    {
                        // The links parent is the grandparent's child just after this slot's
                        // parent; for example, a parent at sibling index 2 gives grandparent child
                        // 3. It is only filled in when empty.
                        slotIdentifier.slotInstanceReferences.linksParentReference = transform.parent.parent.GetChild(transform.parent.GetSiblingIndex() + 1).gameObject;
                    }
                    
                }
            }
        }

        // ZeroType hides all texts, OneType shows one, any other type shows the two-part texts.
        if (slotIdentifier.slotInstanceReferences.slotType == SlotType.ZeroType)
        {
            slotIdentifier.slotPrefabReferences.textType1.gameObject.SetActive(false);
            slotIdentifier.slotPrefabReferences.textType2_1.gameObject.SetActive(false);
            slotIdentifier.slotPrefabReferences.textType2_2.gameObject.SetActive(false);
        }
        else if (slotIdentifier.slotInstanceReferences.slotType == SlotType.OneType)
        {
            slotIdentifier.slotPrefabReferences.textType1.gameObject.SetActive(true);
            slotIdentifier.slotPrefabReferences.textType2_1.gameObject.SetActive(false);
            slotIdentifier.slotPrefabReferences.textType2_2.gameObject.SetActive(false);
        }
        else
        {
            slotIdentifier.slotPrefabReferences.textType1.gameObject.SetActive(false);
            slotIdentifier.slotPrefabReferences.textType2_1.gameObject.SetActive(true);
            slotIdentifier.slotPrefabReferences.textType2_2.gameObject.SetActive(true);
        }
    }

    private void CreateDependencyLogic()
    {

        foreach (SlotInstanceDependency slotDependency in slotIdentifier.slotInstanceDependency)
        {
            // Dependencies lacking either endpoint or the target slot are skipped.
            if (!CheckSlotDependency(slotDependency))
            {
                continue;
            }
            if (!slotDependency.linkCreated)
            {
                // The link left from before the flag was cleared is removed, so only the new one remains.
                if (slotDependency.linkInstanceFillerImage != null)
                    DestroyImmediate(slotDependency.linkInstanceFillerImage.gameObject.transform.parent.gameObject);

                // Each link is parented under the links object found in Validation, so that
                // reference must be set before a link is created.
                GameObject dependencyLink = Instantiate(configuratorLink.generalSettings.linkPrefabReference, slotIdentifier.slotInstanceReferences.linksParentReference.transform);
                // Placed at the midpoint of the endpoints; for example, a source at (0,0) and a
                // destination at (4,2) give (2,1).
                dependencyLink.transform.position = (slotDependency.sourceTransform.position + slotDependency.destinationTransform.position) / 2;
                dependencyLink.name = gameObject.name + " depends by " + slotDependency.slotIdentifier.gameObject.name;

                if (debugMode)
                {
                    Debug.Log((slotDependency.sourceTransform.position - slotDependency.destinationTransform.position).magnitude);
                    Debug.Log(dependencyLink.GetComponent<RectTransform>().sizeDelta);
                }

                // Width is the endpoint distance times 15.7 and height is fixed at 30. The (0,0)
                // to (4,2) example gives a distance of about 4.47 and a width of about 70.2.
                dependencyLink.GetComponent<RectTransform>().sizeDelta = new Vector2((slotDependency.sourceTransform.position - slotDependency.destinationTransform.position).magnitude * 15.7f, 30);
                // Rotated about Z by atan2 of the source-to-destination vector; for (4,2) that is
                // about 26.6 degrees.
                Quaternion rotationAngle = Quaternion.Euler(0f,
                               0f,
                               Mathf.Rad2Deg * Mathf.Atan2((slotDependency.destinationTransform.position - slotDependency.sourceTransform.position).y,
                               (slotDependency.destinationTransform.position - slotDependency.sourceTransform.position).x));
                dependencyLink.GetComponent<RectTransform>().rotation = rotationAngle;

                slotDependency.linkCreated = true;
                // Stores the filler image, and later updates reach the link root through its
                // parent, so the filler must be a direct child of the link root.
                slotDependency.linkInstanceFillerImage = dependencyLink.GetComponent<RepoLink>().fillerImage;
            }
            else
            {
                // Update path: the same midpoint, width and angle math as above, applied to the
                // existing link.
                slotDependency.linkInstanceFillerImage.gameObject.transform.parent.name = gameObject.name + " depends by " + slotDependency.slotIdentifier.gameObject.name;
                slotDependency.linkInstanceFillerImage.gameObject.transform.parent.position = (slotDependency.sourceTransform.position + slotDependency.destinationTransform.position) / 2;
                slotDependency.linkInstanceFillerImage.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((slotDependency.sourceTransform.position - slotDependency.destinationTransform.position).magnitude * 15.7f, 30);
                Quaternion rotationAngle = Quaternion.Euler(0f,
                               0f,
                               Mathf.Rad2Deg * Mathf.Atan2((slotDependency.destinationTransform.position - slotDependency.sourceTransform.position).y,
                               (slotDependency.destinationTransform.position - slotDependency.sourceTransform.position).x));
                slotDependency.linkInstanceFillerImage.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().rotation = rotationAngle;
                // The filler sprite comes from linkFillers indexed by the grandparent panel's
                // whatPanel. This path is the only one that sets it, so a new link receives its
                // sprite on the following update.
                slotDependency.linkInstanceFillerImage.sprite = configuratorLink.scenesSettings.deckBuilderSettings.linkFillers[(int)gameObject.transform.parent.parent.GetComponent<ManagerDeckBuilderClassPanel>().whatPanel];
            }
        }
    }
    /// <summary>
    /// Returns true only when the destination, source and target slot are all set.
    /// </summary>
    private bool CheckSlotDependency(SlotInstanceDependency _slotInstanceDependencyToCheck)
    {
        if(_slotInstanceDependencyToCheck.destinationTransform == null)
        {
            return false;
        }
        if (_slotInstanceDependencyToCheck.sourceTransform == null)
        {
            return false;
        }
        if (_slotInstanceDependencyToCheck.slotIdentifier == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clearing linkCreated makes the next update replace the links with new ones.
    /// </summary>
    public void EnableActivation()
    {
        // If enable was already on, the flags are cleared here. If it was off, they are left as
        // they are and only enable is turned on.
        if (enable)
        {
            enable = false;
            foreach (SlotInstanceDependency slotDependency in slotIdentifier.slotInstanceDependency)
            {
                slotDependency.linkCreated = false;
            }
        }
        enable = true;
    }

    /// <summary>
    /// Turns enable off and clears every linkCreated flag, so the links are rebuilt on the next
    /// run.
    /// </summary>
    public void DeActivation()
    {
        enable = false;
        foreach (SlotInstanceDependency slotDependency in slotIdentifier.slotInstanceDependency)
        {
            slotDependency.linkCreated = false;

        }
    }
}

/// <summary>
/// Describes one link from this slot to another: its endpoints, the target slot, and the created
/// link's filler.
/// </summary>
[Serializable]
public class SlotInstanceDependency
{
    public SlotIdentifier slotIdentifier;
    public Transform sourceTransform;
    public Transform destinationTransform;
    public Image linkInstanceFillerImage;
    /// <summary>
    /// False means the next update destroys any old link and creates a new one; true means it only
    /// updates the existing link.
    /// </summary>
    public bool linkCreated;
}

/// <summary>
/// References inside the slot prefab that Validation rewrites.
/// </summary>
[Serializable]
public class SlotPrefabReferences
{
    public Text textType1;
    public Text textType2_1;
    public Text textType2_2;
    public Image cardImageReference;
    public Button button;
}

/// <summary>
/// Per-slot settings: the slot type picks both the text layout and the background sprite index.
/// </summary>
[Serializable]
public class SlotInstanceReferences
{
    public SlotType slotType;
    public AbilityCardEnum abilityCard;
    public Sprite cardSpriteOff;
    public Sprite cardSpriteOn;
    /// <summary>
    /// Filled in automatically by Validation when left empty.
    /// </summary>
    public GameObject linksParentReference;
    public Animator animator;
}
