using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the coin button function and animations for moving to or from the Inventory To the Shop.
/// </summary>
public class ManagerInventoryShop_Coin : ManagerBaseClass
{
    #region Variables

    /// <summary>
    /// Movement duration to the shop
    /// </summary>
    [SerializeField]
    private float moveTime;

    /// <summary>
    /// True if the camera is in the Inventory position.
    /// False if in the shop position.
    /// </summary>
    private bool inventoryIsActive;

    /// <summary>
    /// Holds the coin´s starting parent for later usage.
    /// </summary>
    private Transform coinStartParent;

    /// <summary>
    /// Local reference to this Prefab Script
    /// </summary>
    private RepoInventoryShop_Coin repo;

    #endregion Variables

    #region PreInitialization

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_Coin>();

        // The camera starts at the inventory, which matches Initialization placing it at
        // inventoryTarget.
        inventoryIsActive = true;

        coinStartParent = repo.coinAnimator.gameObject.transform.parent;

        if (Mathf.Approximately(moveTime, 0f) || moveTime < 0f)
        {
            Debug.LogWarning("WARNING: Move camera has move time equals to 0 or lower, fix it\n");
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(InventoryShop_Coin_Topics.MoveCameraToInventoryRequest, true);
        EventManager.AddEvent(InventoryShop_Coin_Topics.MoveCameraToShopRequest, true);
        EventManager.AddEvent(InventoryShop_Coin_Topics.ResetCoinParent, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(InventoryShop_Coin_Topics.MoveCameraToShopRequest, delegate
        {
            MoveTo(repo.shopTarget);

            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShopTransition);
        });

        EventManager.AddListener(InventoryShop_Coin_Topics.MoveCameraToInventoryRequest, delegate
        {
            MoveTo(repo.inventoryTarget);

            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShopTransition);
        });

        EventManager.AddListener(InventoryShop_Coin_Topics.ResetCoinParent, delegate
        {
            SetCoinParent(coinStartParent);
        });
    }

    protected override void Initialization()
    {
        base.Initialization();

        // Every coin button shares one handler and one inventoryIsActive flag, so pressing any of
        // them flips the same state.
        for (int i = 0; i < repo.coinButton.Length; i++)
        {
            repo.coinButton[i].onClick.AddListener(delegate
            {
                if (inventoryIsActive)
                {
                    // Going to the shop starts after 0.1 seconds and disables the equipped cards
                    // there.
                    UtilitiesGen.CallMethod(0.1f, delegate
                    {
                        EventManager.Invoke(InventoryShop_Coin_Topics.MoveCameraToShopRequest);

                        EventManager.Invoke<bool>(EquippedCards_Topics.SetEquippedCardsInteractable, false);

                        EventManager.Invoke(ShopTopics.CheckGoldAndRefresh);
                    });
                }
                else
                {
                    // On return, the cards are removed and redrawn after 0.05 seconds, and
                    // positive rotation is re-enabled 0.15 seconds after that, so the timing chain
                    // is 0.05 then 0.2 seconds.
                    EventManager.Invoke(CurrentPage_Topics.ReadAndWriteCurrentLastPage);

                    EventManager.Invoke(ShopTopics.HideConfirms);

                    EventManager.Invoke(Inventory_Topics.RemoveAllCards);

                    UtilitiesGen.CallMethod(0.05f, delegate
                    {
                        EventManager.Invoke<RotationDirection>(Inventory_Topics.ShowCards, RotationDirection.None);

                        UtilitiesGen.CallMethod(0.15f, delegate
                        {
                            EventManager.Invoke(SelectedCard_Topics.SetPositiveRotationListener);
                        });
                    });

                    UtilitiesGen.CallMethod(0.1f, delegate
                    {
                        EventManager.Invoke(InventoryShop_Coin_Topics.MoveCameraToInventoryRequest);

                        EventManager.Invoke<bool>(EquippedCards_Topics.SetEquippedCardsInteractable, true);
                    });
                }

                EventManager.Invoke<float>(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);

                EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);

                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

                // The flag flips at once on click, even though the move itself is still delayed.
                inventoryIsActive = !inventoryIsActive;
            });
        }

        // This snaps the camera to the inventory with no tween, before Start re-parents the coin.
        Camera.main.transform.position = repo.inventoryTarget.position;
    }

    #endregion Initialization

    #region PostInitialization

    private void Start()
    {
        // Parenting the coin to the camera makes it travel with the camera tween.
        SetCoinParent(Camera.main.transform);
    }

    #endregion PostInitialization

    #region Utilities

    /// <summary>
    /// Sets the coin´s parent.
    /// Used when the camera moves because we want the coin to have same position and same parent as the camera for no visual bugs.
    /// </summary>
    /// <param name="_parent"> New parent for the coin </param>
    /// <returns> Nothing </returns>
    private void SetCoinParent(Transform _parent)
    {
        repo.coinAnimator.gameObject.transform.SetParent(_parent);
    }

    /// <summary>
    /// Initiates the coroutine that moves the camera to the selected place.
    /// </summary>
    /// <param name="_target"> Movement target for the camera </param>
    /// <returns> Nothing </returns>
    private void MoveTo(Transform _target)
    {
        StartCoroutine(MoveToCO(_target));
    }

    /// <summary>
    /// Coroutine to move the scene´s camera from one place to another based on its Transform Position.
    /// </summary>
    /// <param name="_target"> Movement target for the camera </param>
    /// <returns> Returns an IEnumerator </returns>
    private IEnumerator MoveToCO(Transform _target)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        repo.coinAnimator.SetTrigger("Coin Pressed");

        // UI input stays disabled for moveTime in real time, so the wait is unaffected by
        // Time.timeScale and matches the tween's duration.
        Camera.main.transform.DOMove(_target.position, moveTime).SetEase(Ease.InOutSine);

        yield return new WaitForSecondsRealtime(moveTime);

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    #endregion Utilities
}
