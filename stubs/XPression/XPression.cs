// Stand-in for the COM interop of the Ross XPression graphics engine, a renderer that is not rebuilt here.
// It holds only what XPR asks for: the one running engine, whose scenes, objects, materials, shaders and
// anim controllers are made on first use by name (names compared case-insensitively, no nested objects).
// Its screen is the console: one line for each scene going online or offline, and for each text,
// visibility or texture file that changes.
using System;
using System.Collections.Generic;

namespace XPression
{
  //-----------------------------------------------------------------
  public class xpEngine
  {
    // Every engine object attaches to the one XPression running on the machine
    private static string m_strProjectFileName = string.Empty;
    private static Dictionary<string, xpScene> m_dctScenes = new Dictionary<string, xpScene>(StringComparer.OrdinalIgnoreCase);
    private static Dictionary<string, xpMaterial> m_dctMaterials = new Dictionary<string, xpMaterial>(StringComparer.OrdinalIgnoreCase);

    //-----------------------------------------------------------------
    internal static void Show(string strLine)
    {
      Console.WriteLine("XPression> " + strLine);
    }

    //-----------------------------------------------------------------
    public string ProjectFileName
    {
      get { return m_strProjectFileName; }
    }

    //-----------------------------------------------------------------
    public void ShowGUI(bool bShow)
    {
    }

    //-----------------------------------------------------------------
    public void LoadProject(string strFileName)
    {
      // Only the name is stored; no file is opened or checked, so any path loads, unlike
      // XPression, which reads the project file.
      CloseProject();
      m_strProjectFileName = strFileName;
      Show("Project '" + strFileName + "' loaded");
    }

    //-----------------------------------------------------------------
    public void CloseProject()
    {
      m_dctScenes.Clear();
      m_dctMaterials.Clear();
      m_strProjectFileName = string.Empty;
    }

    //-----------------------------------------------------------------
    public bool GetSceneByName(string strName, ref xpScene objScene, bool bCopy)
    {
      // Any name gives true and bCopy is ignored, so every call returns the same shared scene,
      // unlike XPression, which returns false for a scene not in the project and a separate copy
      // when bCopy is true.
      if (m_dctScenes.TryGetValue(strName, out objScene) == false)
      {
        objScene = new xpScene(strName);
        m_dctScenes.Add(strName, objScene);
      }

      return true;
    }

    //-----------------------------------------------------------------
    public bool GetMaterialByName(string strName, ref xpMaterial objMaterial)
    {
      if (m_dctMaterials.TryGetValue(strName, out objMaterial) == false)
      {
        objMaterial = new xpMaterial("Material '" + strName + "'");
        m_dctMaterials.Add(strName, objMaterial);
      }

      return true;
    }

    //-----------------------------------------------------------------
    public void GetTransitionFactory(int nIndex, out xpTransitionFactory objFactory)
    {
      objFactory = new xpTransitionFactory();
    }

    //-----------------------------------------------------------------
    public void Lock()
    {
    }

    //-----------------------------------------------------------------
    public void UnLock()
    {
    }
  }

  //-----------------------------------------------------------------
  public class xpEngineClass : xpEngine
  {
  }

  //-----------------------------------------------------------------
  public class xpScene
  {
    private string m_strName;
    private bool m_bOnline = false;
    private xpSceneDirector m_sceneDirector = new xpSceneDirector();
    private Dictionary<string, xpBaseObject> m_dctObjects = new Dictionary<string, xpBaseObject>(StringComparer.OrdinalIgnoreCase);
    private Dictionary<string, xpAnimController> m_dctAnimControllers = new Dictionary<string, xpAnimController>(StringComparer.OrdinalIgnoreCase);

    public xpScene(string strName)
    {
      m_strName = strName;
    }

    //-----------------------------------------------------------------
    public bool IsOnline
    {
      get { return m_bOnline; }
    }

    //-----------------------------------------------------------------
    public int DefaultFramebufferID
    {
      get { return 0; }
    }

    //-----------------------------------------------------------------
    public int DefaultFramebufferLayer
    {
      get { return 0; }
    }

    //-----------------------------------------------------------------
    public xpSceneDirector SceneDirector
    {
      get { return m_sceneDirector; }
    }

    //-----------------------------------------------------------------
    public void SetOnline(int nFramebuffer = 0, int nLayer = 0, int nFrame = 0, xpTransition objTransition = null)
    {
      // The framebuffer, layer, frame and transition arguments are ignored and the scene is online
      // at once, where XPression places it on that output through the transition.
      if (m_bOnline == true) return;

      m_bOnline = true;
      xpEngine.Show("Scene '" + m_strName + "' online");
    }

    //-----------------------------------------------------------------
    public void SetOffline(xpTransition objTransition = null)
    {
      if (m_bOnline == false) return;

      m_bOnline = false;
      xpEngine.Show("Scene '" + m_strName + "' offline");
    }

    //-----------------------------------------------------------------
    public bool ObjectExistsByName(string strName)
    {
      // Any name reports true here, as do AnimControllerExistsByName and ShaderExistsByName,
      // unlike XPression, which checks the project.
      return true;
    }

    //-----------------------------------------------------------------
    public bool GetObjectByName(string strName, out xpBaseObject objBase)
    {
      if (m_dctObjects.TryGetValue(strName, out objBase) == false)
      {
        // Every object is made as an xpTextObject whatever the name, where XPression returns the
        // object's own type.
        objBase = new xpTextObject(m_strName + ": '" + strName + "'", strName);
        m_dctObjects.Add(strName, objBase);
      }

      return true;
    }

    //-----------------------------------------------------------------
    public bool AnimControllerExistsByName(string strName)
    {
      return true;
    }

    //-----------------------------------------------------------------
    public bool GetAnimControllerByName(string strName, ref xpAnimController anmCtrlr)
    {
      if (m_dctAnimControllers.TryGetValue(strName, out anmCtrlr) == false)
      {
        anmCtrlr = new xpAnimController();
        m_dctAnimControllers.Add(strName, anmCtrlr);
      }

      return true;
    }
  }

  //-----------------------------------------------------------------
  public class xpSceneDirector
  {
    public int Position { get; set; }

    //-----------------------------------------------------------------
    public void PlayRange(int nFrom, int nTo, bool bWait)
    {
      // Position jumps straight to nTo and bWait is ignored, unlike XPression, which plays the
      // frames over time and, with bWait, returns when they end.
      Position = nTo;
    }
  }

  //-----------------------------------------------------------------
  public class xpAnimController
  {
    public int Position { get; set; }
    public int Duration { get; set; }

    //-----------------------------------------------------------------
    public void PlayRange(int nFrom, int nTo, bool bWait)
    {
      // Same jump as the scene director; WaitForPosition below also returns at once instead of
      // waiting.
      Position = nTo;
    }

    //-----------------------------------------------------------------
    public void WaitForPosition(int nPosition, int nTimeout)
    {
    }
  }

  //-----------------------------------------------------------------
  public class xpBaseObject
  {
    protected string m_strLabel;
    private string m_strName;
    private bool m_bVisible = true;
    private Dictionary<int, xpMaterial> m_dctMaterials = new Dictionary<int, xpMaterial>();

    public xpBaseObject(string strLabel, string strName)
    {
      m_strLabel = strLabel;
      m_strName = strName;
      m_dctMaterials.Add(0, new xpMaterial(strLabel));
    }

    //-----------------------------------------------------------------
    public string Name
    {
      get { return m_strName; }
    }

    //-----------------------------------------------------------------
    public bool Visible
    {
      get { return m_bVisible; }
      set
      {
        if (m_bVisible == value) return;

        m_bVisible = value;
        xpEngine.Show(m_strLabel + (m_bVisible ? " shown" : " hidden"));
      }
    }

    //-----------------------------------------------------------------
    public bool GetMaterial(int nIndex, out xpMaterial objMaterial)
    {
      return m_dctMaterials.TryGetValue(nIndex, out objMaterial);
    }

    //-----------------------------------------------------------------
    public void SetMaterial(int nIndex, xpMaterial objMaterial)
    {
      m_dctMaterials[nIndex] = objMaterial;
    }

    //-----------------------------------------------------------------
    public void GetFirstChild(out xpBaseObject objChild)
    {
      objChild = null;
    }

    //-----------------------------------------------------------------
    public void GetNextSibling(out xpBaseObject objSibling)
    {
      objSibling = null;
    }
  }

  //-----------------------------------------------------------------
  public class xpTextObject : xpBaseObject
  {
    private string m_strText = string.Empty;

    public xpTextObject(string strLabel, string strName) : base(strLabel, strName)
    {
    }

    //-----------------------------------------------------------------
    public string Text
    {
      get { return m_strText; }
      set
      {
        if (m_strText == value) return;

        m_strText = value;
        xpEngine.Show(m_strLabel + " = \"" + m_strText + "\"");
      }
    }

    //-----------------------------------------------------------------
    public void FadeTo(int nAlpha, int nDuration, int nDelay, bool bWait)
    {
    }
  }

  //-----------------------------------------------------------------
  public class xpMaterial
  {
    private string m_strLabel;
    private Dictionary<string, xpBaseShader> m_dctShaders = new Dictionary<string, xpBaseShader>(StringComparer.OrdinalIgnoreCase);

    public xpMaterial(string strLabel)
    {
      m_strLabel = strLabel;
    }

    //-----------------------------------------------------------------
    public bool ShaderExistsByName(string strName)
    {
      return true;
    }

    //-----------------------------------------------------------------
    public bool GetShaderByName(string strName, ref xpBaseShader objShader)
    {
      if (m_dctShaders.TryGetValue(strName, out objShader) == false)
      {
        objShader = new xpBaseShader(m_strLabel);
        m_dctShaders.Add(strName, objShader);
      }

      return true;
    }
  }

  //-----------------------------------------------------------------
  public class xpBaseShader
  {
    private string m_strLabel;
    private string m_strFileName = string.Empty;

    public xpBaseShader(string strLabel)
    {
      m_strLabel = strLabel;
    }

    //-----------------------------------------------------------------
    public void SetFileName(string strFileName)
    {
      if (m_strFileName == strFileName) return;

      m_strFileName = strFileName;
      xpEngine.Show(m_strLabel + " texture = " + m_strFileName);
    }
  }

  //-----------------------------------------------------------------
  public class xpTransitionFactory
  {
    //-----------------------------------------------------------------
    public void GetTransition(int nIndex, out xpTransition objTransition)
    {
      objTransition = new xpTransition();
    }
  }

  //-----------------------------------------------------------------
  public class xpTransition
  {
    public int Duration { get; set; }
  }
}
