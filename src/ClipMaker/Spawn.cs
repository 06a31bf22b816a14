/*
 * Base for components that create a unit and attach scene points to it. In FillBindingParams a
 * subclass describes which binding keys it supports. For each key it gives the transform to attach
 * to and whether the point should snap to that transform's origin. BindPointsToVehicle then
 * reparents every serialized Binding point accordingly. The binding keys come from the ClipMaker
 * settings, and the first key is used when a binding leaves its type empty.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Управляет созданием объектов
    /// </summary>
    /// <typeparam name="TypeUnitSpawn">Тип объекта, который так или иначе реализует IUnit</typeparam>
    public abstract class Spawn<TypeUnitSpawn> : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Класс опысывающий привязку
        /// </summary>
        protected class BindingParams
        {
            /// <summary>
            /// Key matched against the type string of each Binding.
            /// </summary>
            public string TypeBinding;

            public Transform ToPoint;

            /// <summary>
            /// When true, the attached point moves to the new parent's origin; when false, it keeps
            /// its previous local offset.
            /// </summary>
            public bool ToZero;

            public BindingParams(string TypeBindingArg,
                Transform toPointArg, bool toZeroArg)
            {
                TypeBinding = TypeBindingArg;
                ToPoint = toPointArg;
                ToZero = toZeroArg;
            }
        }

        /// <summary>
        /// Идентификатор ТТХ танка
        /// </summary>
        [SerializeField]
        protected int _vehicleID;

        /// <summary>
        /// Идентификатор камуфляжа
        /// </summary>
        [SerializeField]
        protected int _camouflageID;

        /// <summary>
        /// Идентификатор стикера
        /// </summary>
        [SerializeField]
        protected int _stickerID;

        /// <summary>
        /// Точки, к которым нужно привязать юнит
        /// </summary>
        [SerializeField]
        protected List<Binding> _bindings;

        /// <summary>
        /// Привязки в которые нужно добавить юнит
        /// </summary>
        protected Dictionary<string, BindingParams> _bindingsParams;

        /// <summary>
        /// Юнит
        /// </summary>
        protected TypeUnitSpawn _unit;

        public int VehicleID
        {
            get
            {
                return _vehicleID;
            }
        }

        public int CamouflageID
        {
            get
            {
                return _camouflageID;
            }
        }

        public int StickerID
        {
            get
            {
                return _stickerID;
            }
        }

        /// <summary>
        /// Юнит
        /// </summary>
        public TypeUnitSpawn Unit
        {
            get
            {
                return _unit;
            }
        }

        public void Awake()
        {
            // The dictionary exists only after Awake, so FillBindingParams and BindPointsToVehicle
            // must run after it.
            _bindingsParams = new Dictionary<string, BindingParams>();
        }

        public void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(transform.position, 1f);
        }

        /// <summary>
        /// Привязывет точки к юниту
        /// </summary>
        protected void BindPointsToVehicle()
        {
            // The local offset is saved before reparenting because SetParent keeps the world
            // position by default. For example, a point at local (0, 2, 0) ends at local (0, 2, 0)
            // under the new parent, or at (0, 0, 0) when ToZero is set.
            Vector3 localPosition;
            BindingParams bindingParams = null;
            string binding;

            List<string> typesBindsSpawn = ClipMakerData.GetTypesBindsSpawn();
            
            // The subclass fills _bindingsParams at this point, so its targets are taken at the
            // moment of binding rather than at Awake.
            FillBindingParams();
            
            foreach (Binding point in _bindings)
            {
                binding = point.TypeBinding();
                // An empty type falls back to the first settings key; with no keys configured, the
                // empty string itself is looked up.
                if ((binding == string.Empty) && (typesBindsSpawn.Count > 0))
                {
                    binding = ClipMakerData.GetTypesBindsSpawn()[0];
                }

                // Unknown keys are reported and skipped, leaving the point where it was.
                if (!_bindingsParams.TryGetValue(binding, out bindingParams))
                {
                    Debug.LogError("Компонент спавна " + GetType().Name + " не поддерживает метод привязки " + 
                        binding + ". Удалите его из ClipMaker/Core/Resources/ClipMakerSettings или опишите этот метод привязки в FillBindingParams");
                    continue;
                }

                // A missing point is skipped as well, and the other bindings still attach.
                if (point.Point() == null)
                {
                    Debug.LogError("У спавнера не указана точка, которую нужно привязать");
                    continue;
                }

                // Сохраняем смещения
                localPosition = point.Point().localPosition;

                // Перемещаем точку, в верхний трансформ
                point.Point().SetParent(bindingParams.ToPoint);

                // Возвращаем относительное положение точки
                point.Point().localPosition = (bindingParams.ToZero) ? Vector3.zero : localPosition;
            }
        }

        /// <summary>
        /// Описать параметры привязки
        /// </summary>
        protected abstract void FillBindingParams();
    }
}
