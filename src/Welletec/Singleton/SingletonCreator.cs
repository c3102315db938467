/*
 * Builds singleton instances. Plain classes are built by reflection; MonoBehaviours either reuse
 * one already in the scene or are added to a new persistent GameObject.
 */
using System;
using System.Reflection;
using UnityEngine;
namespace Welletec.Singleton{
    public class SingletonCreator
    {
        public static T CreateSingleton<T>() where T : class, ISingleton
        {
            T inst = null;

            var fs = typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Both public and non-public constructors are searched, so the protected constructor
            // of Singleton subclasses qualifies. If no parameterless constructor exists, an
            // exception is thrown.
            ConstructorInfo info = Array.Find<ConstructorInfo>(fs, c => c.GetParameters().Length == 0);
            if (info == null)
            {
                throw new Exception("Non-public ctor() not found! in " + typeof(T));
            }
            inst = info.Invoke(null) as T;

            inst.OnSingletonInit();

            return inst;
        }

        public static T CreateSingletonMono<T>() where T : MonoBehaviour, ISingleton
        {
            T inst = null;

            //获取场景中
            inst = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
            // An instance found in the scene is returned without calling OnSingletonInit. Only a
            // newly added component gets that call, after Unity has run its Awake.
            if (inst == null)
            {
                GameObject sGo = new GameObject("[Singleton] " + typeof(T).Name);
                UnityEngine.Object.DontDestroyOnLoad(sGo);

                inst = sGo.AddComponent<T>();
                inst.OnSingletonInit();
            }

            return inst;
        }
	}
}
