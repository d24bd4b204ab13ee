/*
 * Plays the player's Animator states when other scripts ask and alternates between two jump
 * states. Every state except the death animation is skipped once GameManager marks the player
 * dead.
 */
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    public static PlayerAnimation instance;
    Animator animatorPlayer;
    [HideInInspector]
    public string playerJump01;
    [HideInInspector]
    public string playerJump02;
    [HideInInspector]
    public string playerIdle01;
    [HideInInspector]
    public string playerIdle02;
    [HideInInspector]
    public string playerAction;
    [HideInInspector]
    public List<string> list_PlayerJumpAnimation = new List<string>();
    
    /// <summary>
    /// The jump list is built here so it is ready before any jump call; animatorPlayer is only
    /// assigned in Start.
    /// </summary>
    void Awake()
    {
        instance = this;
        playerJump01 = "PlayerJump01";
        playerJump02 = "PlayerJump02";

        playerIdle01 = "PlayerIdle01";
        playerIdle02 = "PlayerIdle02";
        CreateListWith_PlayerJump_Animation();
    }

    void Start()
    {
        animatorPlayer = GetComponentInChildren<Animator>();
        PlayAnimationIdle();
    }

    //........Player Jump Animations
    void CreateListWith_PlayerJump_Animation()
    {
        list_PlayerJumpAnimation.Add(playerJump01);
        list_PlayerJumpAnimation.Add(playerJump02);
    }

    public void PlayerGoesStraight_PlayAnimationJump()
    {
        if (GameManager.instance.isDead == false)
        {
            // Always plays the head of the list; the removal step below is what makes the jumps
            // alternate.
            string playerJumpAnim = list_PlayerJumpAnimation[0];
            animatorPlayer.Play(playerJumpAnim);
            Delete_PlayerJumpAnimation_FromList_AndCreateNewList_IfEmpty(playerJumpAnim);
        }
    }

    void Delete_PlayerJumpAnimation_FromList_AndCreateNewList_IfEmpty(string current_PlayerJumpAnimation)
    {
        list_PlayerJumpAnimation.Remove(current_PlayerJumpAnimation);

        // Trace: [01, 02] plays 01 and leaves [02]. Playing 02 empties the list, so it is rebuilt
        // and 02 removed again, leaving [01]. The result is 01, 02, 01, 02, with no repeat across
        // refills.
        if (list_PlayerJumpAnimation.Count == 0)
        {
            CreateListWith_PlayerJump_Animation();
            list_PlayerJumpAnimation.Remove(current_PlayerJumpAnimation);
        }
    }
    


    //........Player IdleAnimation
    public void PlayAnimationIdle()
    {
        if (GameManager.instance.isDead == false)
        {
            animatorPlayer.Play("PlayerIdle");
            Debug.Log("PlayerAnimation. played animation: PlayerIdle"); 
        }
    }

    //........Player DiedAnimation
    public void PlayAnimationDied()
    {
        // There is no isDead check, so the death state plays even after the player is marked dead.
        animatorPlayer.Play("PlayerDied");
        Debug.Log("PlayerAnimation. played animation: PlayerDied.");
    }

    public void PlayAnimationAction()
    {
        if (GameManager.instance.isDead == false)
        {
            // Plays whatever state name playerAction holds; this class never assigns it.
            animatorPlayer.Play(playerAction);
        }
        
    }

    //........Player ReadyAnimation
    public void PlayAnimationReady()
    {
        if (GameManager.instance.isDead == false)
        {
            // Reads PlayerScore's currentCollider, which must be set before this call.
            Debug.Log(PlayerScore.instance.currentCollider.name);
            animatorPlayer.Play("PlayerReady");
        }
    }

    
    
}
