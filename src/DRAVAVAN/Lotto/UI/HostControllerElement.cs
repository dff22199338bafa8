using System;
using UnityEngine;
using System.Collections.Generic;
using Altetia.Core;
using Altetia.AssetManagement;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Presents the host model under this transform, queues and plays its animation clips, keeps a
  /// stack of position, depth and scale, and swaps the model when the theme changes.
  /// </summary>
  public class HostControllerElement : KMonoBehaviour
  {
    #region Editor Fields
    [SerializeField]
    private Transform HostPosFull;

    [SerializeField]
    private Transform HostPosHalf;
    #endregion

    #region Properties
    /// <summary>
    /// Seconds without a tap before a random idle animation plays; the timer then re-arms itself
    /// for as long as no tap comes.
    /// </summary>
    public const float NO_INTERACTION_LIGHT_THRESHOLD = 20f;
    #endregion

    #region Events
    public EventHandler OnAnimationComplete;
    public EventHandler OnRestoreHostPositionComplete;
    #endregion

    #region Animation
    private Animation m_AnimationController;
    private AnimationClip m_Clip;
    private AnimationClip m_DefaultClip;
    #endregion

    #region Models
    private GameObject m_Host;
    private Transform m_HostTransform;
    #endregion

    #region Sequence
    private Queue<String> m_Sequence;
    #endregion

    #region Possitions
    private Stack<Vector3> m_PositionDepthStack;
    private Stack<float> m_ScaleStack;
    /// <summary>
    /// Key 0 is the half position and key 1 the full position; any other key throws in
    /// SetHostPosAndDepth.
    /// </summary>
    private Dictionary<int, Vector2> m_PositionLookup;
    #endregion

    #region Materials
    /// <summary>
    /// Keyed by the material name found on the loaded model; a matching entry replaces that
    /// material on every renderer.
    /// </summary>
    private Dictionary<string, Material> m_MaterialLookup;
    #endregion

    #region Locals
    private string m_ActiveID;
    private Vector3 m_InitialScale;
    /// <summary>
    /// Call id from the update handle, kept so the pending idle call can be cancelled when a tap
    /// comes.
    /// </summary>
    private uint m_LightNoInteractionTimeout;
    private string[] m_LightNoInteractionChoices;
    #endregion

    #region Update Handle
    private UpdateHandle m_UpdateHandle;
    #endregion

    #region Data Vars
    private ThemeVO m_ActiveTheme;
    #endregion

    #region Data Properties
    public ThemeVO ActiveTheme
    {
      get
      {
        return m_ActiveTheme;
      }
      set
      {
        // Setting the same theme again does nothing, so the model is not reloaded and the change
        // animation does not replay.
        if (value == m_ActiveTheme)
          return;

        m_ActiveTheme = value;
        HandleActiveThemeUpdated();
      }
    }
    #endregion

    #region Initialization
    /// <summary>
    /// Must run before any other member is used, since it creates the update handle, queue, stacks
    /// and lookups that they all read.
    /// </summary>
    public void InitDepthSetup()
    {
      m_UpdateHandle = UpdateHandle.Create("Host Controller Element " + name);

      // Registers this instance as the shared host controller.
      AppContent.Instance.HostController = this;
      // Instantiate Sequence
      m_Sequence = new Queue<string>();

      // Start our scale stack and position stack
      m_PositionDepthStack = new Stack<Vector3>();
      m_ScaleStack = new Stack<float>();

      // Instantiate our Position Lookup and set initial depth position
      m_PositionLookup = new Dictionary<int, Vector2>();
      // Store only XY so the depth given to SetHostPosAndDepth can set Z on its own.
      m_PositionLookup.Add(0, new Vector2(HostPosHalf.position.x, HostPosHalf.position.y));
      m_PositionLookup.Add(1, new Vector2(HostPosFull.position.x, HostPosFull.position.y));

      // Instantiate our Material Lookup
      m_MaterialLookup = new Dictionary<string, Material>();
      // The first argument is the name the loaded model's materials are matched by, so it must
      // equal the loaded asset's material name.
      m_MaterialLookup.Add("INT_fmle2_body_v001.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_fmle2_body_v001.mat"));
      m_MaterialLookup.Add("INT_fmle2_hair_v001.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_fmle2_hair_v001.mat"));
      m_MaterialLookup.Add("INT_fmle2_outfit_v001.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_fmle2_outfit_v001.mat"));
      m_MaterialLookup.Add("INT_fmle_dress_texture.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_fmle_dress_texture.mat"));
      m_MaterialLookup.Add("INT_fmle_eyeLashes.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_fmle_eyeLashes.mat"));
      m_MaterialLookup.Add("INT_prp_fm02_Texture.mat", AssetManager.Instance.CreateUnmanagedAsset<Material>("INT_prp_fm02_Texture.mat"));

      // Load default model
      LoadHost("ThemeGameShowHost.prefab", false);

      // Set Lite animations
      m_LightNoInteractionChoices = new string[] {
        "Idle_2.anim",
        "Idle_3.anim",
        "Idle_4.anim",
        "MainScreen_1.anim"
      };

      // Set defult animation
      SetDefaultAnimation("Idle_1.anim");

      // We'll listen to interaction and restart inactivity timeouts
      InteractionManager.Instance.OnInteractionDownOccurred += HandleOnInteractionDownOccurred;
      // Starts the idle countdown right away, so the idle clips play even if the player never
      // taps.
      SetInteractionTimeouts();

      // Turn off initially. This way, host will not be turned on until it has been moved to the correct position
      gameObject.SetActive(false);

      // Captured once; every later scale is this value times a factor, so scales never compound.
      m_InitialScale = transform.localScale;

      // Z of -7 is the base depth; positions set later use depth minus 7.
      transform.position = new Vector3(transform.position.x, transform.position.y, -7f);

      // Places the host at the half position, depth 0 and scale 1, and turns it back on.
      SetHostPosAndDepth(0, 0, 1);
    }
    #endregion

    #region Interaction
    /// <summary>
    /// Any tap restarts the inactivity countdown.
    /// </summary>
    private void HandleOnInteractionDownOccurred(object sender, EventArgs e)
    {
      SetInteractionTimeouts();
    }
    #endregion

    #region Inactivity Light Handling
    private void SetInteractionTimeouts()
    {
      // Reset Timeouts
      m_UpdateHandle.CancelCall(m_LightNoInteractionTimeout);
      // Hook New One
      m_LightNoInteractionTimeout = m_UpdateHandle.CallLaterSeconds(NO_INTERACTION_LIGHT_THRESHOLD, HandleNoInteractionLight);
    }

    /// <summary>
    /// Plays a random idle clip at low priority without resetting the timer, then schedules the
    /// next check, so idles repeat every threshold period.
    /// </summary>
    private void HandleNoInteractionLight()
    {
      PlayRandomAnimation(m_LightNoInteractionChoices, true, false);
      m_LightNoInteractionTimeout = m_UpdateHandle.CallLaterSeconds(NO_INTERACTION_LIGHT_THRESHOLD, HandleNoInteractionLight);
    }
    #endregion
 
    #region Position
    /// <summary>
    /// Position key picks an XY from the lookup; Z is depth minus 7, so depth 0 gives Z -7. The
    /// scale factor is relative to the initial scale.
    /// </summary>
    public void SetHostPosAndDepth(int _hostPosConstant, float _depth, float _scale = 1, bool _shouldAnimate = false, bool _shouldSaveOnStack = true, bool _isBase = false)
    {
      if (IsDisposed)
        return;

      // Make sure that our object is currently on screen.
      gameObject.SetActive(true);

      // Cancel Animations
      CancelAnimations();

      // Clear Animation
      // Func: DOTween.Kill(object id [transform], bool complete)
      DOTween.Kill(transform, false);

      // Get XY Position
      Vector2 positionXY = m_PositionLookup[_hostPosConstant];
      
      // Prepare Position
      Vector3 newPosition = new Vector3(positionXY.x, positionXY.y, _depth - 7f);

      // Determine if we're going to use the stack
      // Pushes the current position before moving so RestoreHostPosAndDepth can return to it; the
      // pushed scale is the one the host has at that position.
      if (_shouldSaveOnStack)
      {
        // If the base item, clear the stack
        if (_isBase)
        {
          // A base placement starts a fresh history, so restores cannot walk back past it.
          m_PositionDepthStack.Clear();
          m_ScaleStack.Clear();
        }

        // Add to Stack
        m_PositionDepthStack.Push(transform.position);
        // Scale and position stacks are always pushed and popped together and must keep the same
        // count.
        m_ScaleStack.Push(transform.localScale.x / m_InitialScale.x);
      }

      // Set Local Scale
      transform.localScale = m_InitialScale*_scale;

      if (!_shouldAnimate)
      {
        // Set Position. We're not using a tween here as it's usually setup before showing.
        transform.position = newPosition;
      }
      else
      {
        // Jumps to the target depth at once and tweens only X and Y, so draw order is right during
        // the move.
        transform.position = new Vector3(transform.position.x, transform.position.y, newPosition.z);

        // Add Tweener
        transform.DOMove(newPosition, 0.8f).SetEase(Ease.InOutBack);
      }
    }

    /// <summary>
    /// Returns to the last saved position and scale, popping them unless told not to; on an empty stack it only resets the scale to the
    /// initial value.
    /// </summary>
    public void RestoreHostPosAndDepth(bool _shouldAnimate = false, bool _shouldRemoveFromStack = true)
    {
      if (IsDisposed)
        return;

      // Cancel Animations
      CancelAnimations();

      // Clear Animation
      DOTween.Kill(transform);

      // Reset Pos to Normal
      transform.localScale = m_InitialScale;

      // Nothing has been saved, so there is no position to return to.
      if (m_PositionDepthStack.Count <= 0)
        return;

      Vector3 newPosition = _shouldRemoveFromStack ? m_PositionDepthStack.Pop() : m_PositionDepthStack.Peek();
      float newScale = _shouldRemoveFromStack ? m_ScaleStack.Pop() : m_ScaleStack.Peek();
      transform.localScale = m_InitialScale*newScale;

      if (!_shouldAnimate)
      {
        // Set Position. We're not using a tween here as it's usually setup before showing.
        transform.position = newPosition;
      }
      else
      {
        transform.position = new Vector3(transform.position.x, transform.position.y, newPosition.z);
        // Add Tweener
        transform.DOMove(newPosition, 0.8f).SetEase(Ease.InOutBack)
              .OnComplete(delegate
        {
          // Only the animated path fires this event; an instant restore does not.
          OnRestoreHostPositionComplete.Dispatch(this);
        });
      }
    }
    #endregion

    #region Data Handling
    /// <summary>
    /// A null theme falls back to the default model with no change animation.
    /// </summary>
    private void HandleActiveThemeUpdated()
    {
      if (IsDisposed)
        return;

      if (m_ActiveTheme == null)
        LoadHost("ThemeGameShowHost.prefab", false);
      else
        LoadHost(m_ActiveTheme.HostModelID);
    }
    #endregion

    #region Host Load2D
    /// <summary>
    /// Replaces the host model, remaps its materials and shaders, and plays the change animation
    /// unless told not to.
    /// </summary>
    private void LoadHost(string _id, bool _shouldPlayAnimation = true)
    {
      if (IsDisposed)
        return;

      // If it's the same model ID, we don't take action.
      if (_id == m_ActiveID || _id == ".prefab")
        return;

      // Destroy Old Host
      if (m_Host != null)
      {
        Debug.Log("Destroying Old Host " + m_Host.name);
        Destroy(m_Host);
      }

      // Create New Host
      m_Host = (GameObject)Instantiate(AssetManager.Instance.CreateUnmanagedAsset<GameObject>(_id));
      // The new model sits at the origin of this element with no rotation or scale of its own.
      m_HostTransform = m_Host.transform;
      m_HostTransform.parent = transform;
      m_HostTransform.localPosition = Vector3.zero;
      m_HostTransform.localRotation = Quaternion.identity;
      m_HostTransform.localScale = Vector3.one;

      // We're Going to Change All Materials and Shaders To Save Memory
      Material newMaterial;

      // Get Anim Controller
      m_AnimationController = m_Host.GetComponent<Animation>();

      // Log Our Descriptive Change
      Debug.Log("Getting Children " + m_Host + " Current ID is " + m_ActiveID + " Pending ID is " + _id);

      // GetChildren
      Renderer[] rendererList = m_Host.GetComponentsInChildren<Renderer>();
      // Rebuilds each renderer's material array and assigns it back, since editing the returned
      // array alone leaves the renderer unchanged.
      for (int childIndex = 0, childrenCount = rendererList.Length; childIndex < childrenCount; childIndex++)
      {
        // Get Renderer
        Renderer child = rendererList[childIndex];

        // Loop Through Materials
        int materialCount = child.sharedMaterials.Length;
        Material[] newMaterials = new Material[materialCount];

        for (int j = 0; j < materialCount; j++)
        {
          Material individualMaterial = child.sharedMaterials[j];

          // By Default, use individual
          newMaterials[j] = individualMaterial;

          // Check for Replacement
          if (m_MaterialLookup.TryGetValue(individualMaterial.name, out newMaterial))
            newMaterials[j] = newMaterial;

          // Update Material Shader
          Material material = newMaterials[j];
          Shader shader = material.shader;
          // Replaces each shader with the cached one of the same name, including on materials that
          // were not remapped.
          material.shader = AbstractAssetPlatformSwapper.GetCachedShader(shader.name);
        }

        // Update Renderer Materials
        child.sharedMaterials = newMaterials;
      }

      // Play Morph
      if (_shouldPlayAnimation)
        PlayAnimation("ChangingTheme_1.anim", false);

      // Update Current ID
      m_ActiveID = _id;
    }
    #endregion

    #region Animation
    /// <summary>
    /// The default clip is the one played between other clips; the old default is removed and
    /// destroyed before the new one loads.
    /// </summary>
    public void SetDefaultAnimation(string _key)
    {
      if (IsDisposed)
        return;

      // Remove Old Clip
      if (m_DefaultClip != null)
      {
        // Remove and Delete Clip
        if (m_AnimationController.GetClip(m_DefaultClip.name) != null)
          m_AnimationController.RemoveClip(m_DefaultClip.name);

        Destroy(m_DefaultClip);
      }

      // Load New Clip
      m_DefaultClip = (AnimationClip)Instantiate(AssetManager.Instance.CreateUnmanagedAsset<AnimationClip>(_key));

      //Assign Default To Current if we don't have one yet
      if (m_Clip == null)
        PlayClip(m_DefaultClip);
    }

    /// <summary>
    /// Every clip except the default is an instance that is destroyed once replaced; the default is
    /// kept for reuse.
    /// </summary>
    private void PlayClip(AnimationClip _clip)
    {
      // Remove Old Listener
      m_UpdateHandle.OnUpdate -= HandleOnAnimationUpdate;

      // Ensure This Is Working
      if (IsDisposed)
        return;

      // Remove Old Clip
      if (m_Clip != null && m_Clip != m_DefaultClip)
      {
        // Remove and Delete Clip
        if (m_AnimationController.GetClip(m_Clip.name) != null)
          m_AnimationController.RemoveClip(m_Clip.name);

        Destroy(m_Clip);
      }

      // Set New Clip
      m_Clip = _clip;

      // Add and Play New Clip
      m_AnimationController.AddClip(m_Clip, m_Clip.name);
      // HACK: We call this so that the animation controller has it's initial clip setup.
      // Otherwise it'll throw an error when we call remove.
      m_AnimationController.clip = m_Clip;

      // Listen To Updates
      m_UpdateHandle.OnUpdate += HandleOnAnimationUpdate;

      // Play
      m_AnimationController.Play(m_Clip.name);
    }

    /// <summary>
    /// A low-priority request is dropped while another non-default clip plays; any other request
    /// during playback is queued.
    /// </summary>
    public void PlayAnimation(string _key, bool _isLowPriority, bool _resetTimeouts = true)
    {
      // Ensure This Is Working
      if (IsDisposed)
        return;

      // Reset Timeouts if Necessary
      if (_resetTimeouts)
        SetInteractionTimeouts();

      // Don't let it play if we're playing a low priority animation and we're playing something
      // Handle Low Priority Clips
      if (_isLowPriority && m_AnimationController.isPlaying && m_Clip != m_DefaultClip)
        return;

      // If no animation is playing, or we're currently in the default clip, go ahead
      if (!m_AnimationController.isPlaying || m_Clip == m_DefaultClip)
      {
        PlayClip((AnimationClip)Instantiate(AssetManager.Instance.CreateUnmanagedAsset<AnimationClip>(_key)));
      }
      else
      {
        // Enqueue Key
        m_Sequence.Enqueue(_key);
      }
    }

    /// <summary>
    /// The priority check runs here too, so a blocked call never picks a random clip.
    /// </summary>
    public void PlayRandomAnimation(string[] _choices, bool _isLowPriority, bool _resetTimeouts = true)
    {
      // Ensure This Is Working
      if (IsDisposed)
        return;

      // Handle Low Priority Clips
      if (_isLowPriority && m_AnimationController.isPlaying && m_Clip != m_DefaultClip)
        return;

      // Integer Range excludes its upper bound, so any choice can be picked; an empty array makes
      // this throw.
      string key = _choices[UnityEngine.Random.Range(0, _choices.Length)];
      PlayAnimation(key, _isLowPriority, _resetTimeouts);
    }

    /// <summary>
    /// Queues the whole sequence, then starts the first clip only when nothing but the default is
    /// playing.
    /// </summary>
    public void PlaySequencedAnimations(string[] _order, bool _isLowPriority, bool _resetTimeouts = true)
    {
      // Ensure This Is Working
      if (IsDisposed)
        return;

      // Handle Low Priority Clips
      if (_isLowPriority && m_AnimationController.isPlaying && m_Clip != m_DefaultClip)
        return;

      // Add This Sequence
      for (int i = 0, count = _order.Length; i < count; i++)
      {
        m_Sequence.Enqueue(_order[i]);
      }

      if (!m_AnimationController.isPlaying || m_Clip == m_DefaultClip)
      {
        // Dequeuing before PlayAnimation keeps the first key from being queued a second time.
        string key = m_Sequence.Dequeue();
        PlayAnimation(key, _isLowPriority, _resetTimeouts);
      }
    }

    /// <summary>
    /// Runs each frame while a clip plays; when it ends, it fires completion and plays the next
    /// queued clip, or the default.
    /// </summary>
    private void HandleOnAnimationUpdate(object _sender, EventArgs _args)
    {
      // Ensure This Is Working
      if (IsDisposed)
      {
        // Remove Old Listener
        m_UpdateHandle.OnUpdate -= HandleOnAnimationUpdate;

        return;
      }

      // If There's No Current Clip, Don't Be Here
      if (m_Clip == null)
      {
        // Remove Old Listener
        m_UpdateHandle.OnUpdate -= HandleOnAnimationUpdate;
      }

      // Check to See If We're Done
      if (m_AnimationController != null && !m_AnimationController.isPlaying)
      {
        // Remove Old Listener
        m_UpdateHandle.OnUpdate -= HandleOnAnimationUpdate;

        // Tell Other People
        OnAnimationComplete.Dispatch(this);

        // Play New Animation
        if (m_Sequence.Count > 0)
          PlayAnimation(m_Sequence.Dequeue(), false);
        else if (m_DefaultClip != null)
          PlayClip(m_DefaultClip);
      }
    }
    #endregion

    #region Jump Out of Animation Handler
    /// <summary>
    /// Stops the current non-default clip, clears the queue and returns to the default; it still
    /// fires completion, since the clip was cut short.
    /// </summary>
    private void CancelAnimations()
    {
      if (m_Clip == m_DefaultClip)
        return;

      // Stop Animation
      m_AnimationController.Stop();

      // Remove Old Clip
      if (m_Clip != null && m_Clip != m_DefaultClip)
      {
        // Remove and Delete Clip
        if (m_AnimationController.GetClip(m_Clip.name) != null)
          m_AnimationController.RemoveClip(m_Clip.name);

        Destroy(m_Clip);
      }

      // Remove Old Listener
      m_UpdateHandle.OnUpdate -= HandleOnAnimationUpdate;

      // The assumption is that it has been canceled before it completes
      OnAnimationComplete.Dispatch(this);

      // Remove Any Queued or Current Sequence
      m_Sequence.Clear();
      if (m_DefaultClip != null)
        PlayClip(m_DefaultClip);
    }
    #endregion

    #region Dispose
    /// <summary>
    /// Unhooks from interaction input and disposes the update handle so no timed call or update
    /// reaches a disposed element.
    /// </summary>
    protected override void DisposeSelf()
    {
      // Remove Listeners
      InteractionManager.Instance.OnInteractionDownOccurred -= HandleOnInteractionDownOccurred;

      // Destry Update Handle
      if (m_UpdateHandle != null)
      {
        m_UpdateHandle.Dispose();
        m_UpdateHandle = null;
      }

      // Reset Event Handlers
      OnAnimationComplete = null;

      // Destroy Previous Host
      if (m_Host != null)
        Destroy(m_Host);

      // Remove Data Vars
      m_ActiveTheme = null;

      base.DisposeSelf();
    }
    #endregion
  }
}
