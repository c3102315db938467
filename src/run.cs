using UnityEngine;
using UnityEngine.SceneManagement;

// サンプル
public class run : StateMachineBehaviour
{

}
