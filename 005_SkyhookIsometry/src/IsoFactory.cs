/*
 * For each registered object type, keeps one function that builds the object from an asset name
 * and one that builds its view container. The scene looks both up by the requested type when it
 * creates an object.
 */
using System;
using System.Collections.Generic;

namespace Skyhook.Isometry
{
    public class IsoFactory
    {
        public delegate T CreateObjectFunction<out T>(string assetname) where T : IsoObjectStatic;
        public delegate IsoViewContainer CreateViewContainerFunction<out T>(IsoObjectStatic obj) where T : IsoObjectStatic;

        // словарь классов статических объектов
        private Dictionary<Type, CreateObjectFunction<IsoObjectStatic>> CreateObjects = new Dictionary<Type, CreateObjectFunction<IsoObjectStatic>>();

        // словарь классов представлений объектов
        private Dictionary<Type, CreateViewContainerFunction<IsoObjectStatic>> CreateContainers = new Dictionary<Type, CreateViewContainerFunction<IsoObjectStatic>>();

        // создать объект по классу его представления
        internal T CreateObject<T>(String assetname) where T : IsoObjectStatic
        {
            // Throws KeyNotFoundException if T was never registered; the result is cast back from
            // the base type.
            return (T)CreateObjects[typeof(T)](assetname);
        }

        // создать контейнер объектов
        internal IsoViewContainer CreateViewContainer<T>(IsoObjectStatic obj) where T : IsoObjectStatic
        {
            return CreateContainers[typeof(T)](obj);
        }

        // зарегистрировать класс объекта и класс его представления
        public void RegisterObjectType<T>(CreateObjectFunction<T> createobject, CreateViewContainerFunction<T> createviewcontainer)
            where T : IsoObjectStatic
        {
            // The casts work because T is declared out in both delegates; Dictionary.Add throws if
            // the same type is registered twice.
            CreateObjects.Add(typeof(T), (CreateObjectFunction<IsoObjectStatic>)createobject);
            CreateContainers.Add(typeof(T), (CreateViewContainerFunction<IsoObjectStatic>)createviewcontainer);
        }
    }
}
