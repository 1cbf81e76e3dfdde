/*
 * Connects instance methods of an MVC controller to the events of one FpSpread by reflection.
 * DoMappingEventHandlers scans the controller type once per (controller type, spread ID, group
 * name) key. It picks methods by MvcSpreadEventAttribute or by a "<spreadID>_" name prefix, and
 * keeps the matching event/method pairs in a static cache shared by all requests. For each pair it
 * wraps the method in a DynamicHandler, attaches that delegate to the spread and records it per
 * broker, so GetMappedEventList can report the events and UnmapEvents can detach them. The
 * isMapped flag makes mapping run once per broker until UnmapEvents clears it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using FarPoint.Web.Spread;
using System.Web.Mvc;
using System.Web;

namespace FarPoint.Mvc.Spread
{
    internal class SpreadEventBroker
    {
        /// <summary>
        /// Upper bound on cached keys; once the cache reaches this many after a mapping call, every
        /// entry is dropped and later requests rescan their controllers.
        /// </summary>
        private const int MAXIMUM_CACHE_ITEM = 1024;

        private static readonly object syncLock = new object();
        /// <summary>
        /// Cache from (controller type, spread ID, group name) to the event/method pairs found by
        /// the scan; a null value records that a scan found nothing, so that key is not scanned
        /// again.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string, string>, List<KeyValuePair<SpreadBindingEvent, SpreadHandlerMethod>>> controllerSpreadEvents =
            new ConcurrentDictionary<Tuple<Type, string, string>, List<KeyValuePair<SpreadBindingEvent, SpreadHandlerMethod>>>();

        private FpSpread fpSpread;
        private bool isMapped;
        /// <summary>
        /// Attached event/delegate pairs for this broker's spread, kept so the exact delegates can
        /// be removed later and so the same method is not attached twice to one event.
        /// </summary>
        private List<KeyValuePair<EventInfo, Delegate>> mappedEventList = new List<KeyValuePair<EventInfo, Delegate>>();

        public SpreadEventBroker(FpSpread fpSpread)
        {
            this.fpSpread = fpSpread;
        }

        /// <summary>
        /// Returns each distinct event name in the attached list parsed back into
        /// SpreadBindingEvent; names that do not parse are skipped, and when a predicate is given
        /// only events it accepts are returned.
        /// </summary>
        public List<SpreadBindingEvent> GetMappedEventList(Predicate<SpreadBindingEvent> predicate = null)
        {
            // The set keeps an event with several attached handlers from being listed more than
            // once.
            HashSet<string> mappedEventNames = new HashSet<string>();
            List<SpreadBindingEvent> mappedSpreadEvents = new List<SpreadBindingEvent>();
            for (int i = 0, count = this.mappedEventList.Count; i < count; i++)
            {
                var mapping = this.mappedEventList[i];

                if (!mappedEventNames.Contains(mapping.Key.Name))
                    mappedEventNames.Add(mapping.Key.Name);
            }
            foreach (var name in mappedEventNames)
            {
                SpreadBindingEvent sbe = SpreadBindingEvent.None;
                if (Enum.TryParse(name, out sbe))
                {
                    if (predicate == null || predicate(sbe))
                        mappedSpreadEvents.Add(sbe);
                }
            }
            return mappedSpreadEvents;
        }

        /// <summary>
        /// Detaches every recorded delegate whose event name matches one of the given events and
        /// drops it from the list.
        /// </summary>
        public void UnmapEvents(IEnumerable<SpreadBindingEvent> events)
        {
            foreach (var sbe in events)
            {
                string eventName = sbe.ToString();
                // Walking backwards keeps removals from shifting entries that are still to be
                // visited.
                for (int i = this.mappedEventList.Count - 1; i >= 0; i--)
                {
                    var mapping = this.mappedEventList[i];
                    if (mapping.Key.Name == eventName)
                    {
                        mapping.Key.RemoveEventHandler(this.fpSpread, mapping.Value);
                        this.mappedEventList.Remove(mapping);
                    }
                }
            }

            // Clearing the flag lets the next DoMappingEventHandlers call attach the cached
            // mappings again; pairs still attached are found by its duplicate check and are not
            // added twice.
            this.isMapped = false;
        }

        /// <summary>
        /// Attaches the event handler methods of the specified controller to the spread events.
        /// </summary>
        /// <param name="controller"></param>
        public void DoMappingEventHandlers(IController controller)
        {
            // Repeated calls on one broker do nothing until UnmapEvents resets the flag.
            if (this.isMapped) return;
            
            string spreadId = this.fpSpread.ID;
            string group = this.fpSpread.GroupName;
            HttpRequest request = HttpContext.Current.Request;
            Type controllerType = controller.GetType();

            // The group name is part of the key because group attributes and group exclusions
            // change which methods are chosen; a null group is a valid key component.
            Tuple<Type, string, string> key = new Tuple<Type, string, string>(controllerType, spreadId, group);

            Type spreadType = typeof(FpSpread);
            List<KeyValuePair<SpreadBindingEvent, SpreadHandlerMethod>> mappings;
            // Double-checked lookup: the first read is unlocked (the dictionary is safe to read while
            // another request writes) and the second read, taken under the lock, keeps two requests
            // from scanning and adding the same key.
            if (!controllerSpreadEvents.TryGetValue(key, out mappings))
            {
                lock (syncLock)
                {
                    if (!controllerSpreadEvents.TryGetValue(key, out mappings))
                    {
                        // Example: for spread ID "Grid1", a method named "Grid1_SomeEvent" without
                        // the event attribute yields the event name "SomeEvent".
                        string prefix = spreadId + "_";
                        int prefixLength = prefix.Length;

                        mappings = new List<KeyValuePair<SpreadBindingEvent, SpreadHandlerMethod>>();
                        MethodInfo[] methods = controllerType.GetMethods(BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        List<Tuple<MethodInfo, string>> handlerList = new List<Tuple<MethodInfo, string>>();
                        List<Tuple<MethodInfo, string>> groupHandlerList = new List<Tuple<MethodInfo, string>>();
                        foreach (MethodInfo mi in methods)
                        {
                            // Only methods taking (object, EventArgs-derived) that are not opted
                            // out, and not excluded for this spread's group, are considered.
                            if (!IsValidEventHandler(this.fpSpread, mi)) continue;
                            object[] attrs = mi.GetCustomAttributes(typeof(MvcSpreadEventAttribute), true);
                            if (attrs != null && attrs.Length > 0)
                            {
                                foreach (var attrObj in attrs)
                                {
                                    MvcSpreadEventAttribute attr = (MvcSpreadEventAttribute)attrObj;
                                    // A null ID list lets the attribute apply to any spread;
                                    // otherwise this spread's ID must be in the list, compared by
                                    // exact string equality.
                                    if (attr.SpreadIDs != null)
                                    {
                                        if (Array.IndexOf(attr.SpreadIDs, spreadId) == -1)
                                            continue;
                                    }
                                    // Attributes without a group apply to every spread; grouped
                                    // ones apply only when the group equals the spread's
                                    // GroupName, so a spread with no GroupName never takes grouped
                                    // handlers.
                                    if (attr.IsGlobalEvent)
                                    {
                                        handlerList.Add(new Tuple<MethodInfo, string>(mi, attr.EventName));
                                    }
                                    else
                                    {
                                        if (attr.Group == this.fpSpread.GroupName)
                                        {
                                            groupHandlerList.Add(new Tuple<MethodInfo, string>(mi, attr.EventName));
                                        }
                                    }
                                }
                            }
                            else if (mi.Name.StartsWith(prefix, StringComparison.Ordinal))
                            {
                                handlerList.Add(new Tuple<MethodInfo, string>(mi, mi.Name.Substring(prefixLength)));
                            }
                        }
                        // Either branch leaves the global handlers first, followed by the group
                        // handlers.
                        if (handlerList.Count == 0)
                        {
                            handlerList = groupHandlerList;
                        }
                        else
                        {
                            handlerList.AddRange(groupHandlerList);
                        }

                        foreach (var tuple in handlerList)
                        {
                            MethodInfo handler = tuple.Item1;
                            string eventName = tuple.Item2;

                            SpreadBindingEvent sbe = SpreadBindingEvent.None;
                            // Names that are not SpreadBindingEvent members, or that have no event
                            // of the same name on FpSpread, are dropped silently.
                            if (Enum.TryParse(eventName, out sbe))
                            {
                                EventInfo ei = spreadType.GetEvent(sbe.ToString());
                                if (ei != null)
                                {
                                    ParameterInfo[] eventParameters = ei.EventHandlerType.GetMethod("Invoke").GetParameters();

                                    ParameterInfo[] arguments = handler.GetParameters();
                                    // The handler must accept whatever the event passes, so each
                                    // handler parameter type has to be assignable from the
                                    // event's; for example, an (object, EventArgs) method fits any
                                    // two-parameter event whose args derive from EventArgs.
                                    if (eventParameters.Length == 2 && arguments.Length == 2 &&
                                        arguments[0].ParameterType.IsAssignableFrom(eventParameters[0].ParameterType) &&
                                        arguments[1].ParameterType.IsAssignableFrom(eventParameters[1].ParameterType))
                                    {
                                        mappings.Add(new KeyValuePair<SpreadBindingEvent, SpreadHandlerMethod>(sbe, new SpreadHandlerMethod(handler)));
                                    }
                                }
                            }
                        }

                        // The lookup is repeated under the lock, so the key is absent here. An
                        // empty result is stored as null so the attach step below is skipped.
                        controllerSpreadEvents.TryAdd(key, mappings.Count == 0 ? null : mappings);
                    }
                }
            }

            if (mappings != null)
            {
                foreach (var mapping in mappings)
                {
                    // The predicate finds an already attached delegate for the same event that
                    // calls the same controller method; the cast holds because every recorded
                    // delegate targets a DynamicHandler.
                    Predicate<KeyValuePair<EventInfo, Delegate>> predicate = null;
                    EventInfo eventInfo = spreadType.GetEvent(mapping.Key.ToString());
                    if (eventInfo != null)
                    {
                        if (predicate == null)
                        {
                            predicate = x =>
                            {
                                return x.Key == eventInfo && ((DynamicHandler)x.Value.Target).Handler == mapping.Value.Handler;
                            };
                        }
                        int index = this.mappedEventList.FindIndex(predicate);
                        if (index == -1)
                        {
                            ParameterInfo[] eventParameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters();
                            // DynamicHandler is closed over the event's delegate type and its
                            // second parameter type; the scan already ensured the event has
                            // exactly two parameters.
                            var dynamicHandlerType = typeof(DynamicHandler<,>).MakeGenericType(eventInfo.EventHandlerType, eventParameters[1].ParameterType);

                            // The current controller instance is bound into the handler while the
                            // cached mapping holds only the MethodInfo, which is why one cache
                            // entry can serve many requests.
                            DynamicHandler handler = (DynamicHandler)Activator.CreateInstance(dynamicHandlerType, controller, mapping.Value.Handler);
                            Delegate dlgt = handler.Delegate;
                            eventInfo.AddEventHandler(this.fpSpread, dlgt);

                            // Recording the delegate lets UnmapEvents detach it later and lets the
                            // check above skip it on a second pass.
                            this.mappedEventList.Add(new KeyValuePair<EventInfo, Delegate>(eventInfo, dlgt));
                        }
                    }
                }
            }

            // The size check runs after mapping, so this request has already used its entry before
            // a full clear. Clearing under the lock keeps the clear from interleaving with a scan
            // that is adding an entry.
            if (controllerSpreadEvents.Count >= MAXIMUM_CACHE_ITEM)
            {
                lock (syncLock)
                {
                    controllerSpreadEvents.Clear();
                }
            }

            this.isMapped = true;
        }

        /// <summary>
        /// Accepts a method only if all of these hold: it lacks NoMvcSpreadEventAttribute on the
        /// method itself (inherited ones are not looked up); it has exactly two parameters, the
        /// first typed exactly object and the second EventArgs or derived; and, when the spread has
        /// a GroupName, no MvcSpreadEventExcludeAttribute lists that group.
        /// </summary>
        private static bool IsValidEventHandler(FpSpread spread, MethodInfo mi)
        {
            if (mi != null)
            {
                object[] noEventAttrs = mi.GetCustomAttributes(typeof(NoMvcSpreadEventAttribute), false);
                if (noEventAttrs == null || noEventAttrs.Length == 0)
                {
                    ParameterInfo[] parameters = mi.GetParameters();
                    if (parameters != null
                        && parameters.Length == 2
                        && parameters[0].ParameterType == typeof(object)
                        && typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType))
                    {
                        if (spread.GroupName != null)
                        {
                            var attrs = mi.GetCustomAttributes(typeof(MvcSpreadEventExcludeAttribute), false);
                            if (attrs != null && attrs.Length > 0)
                            {
                                foreach (var obj in attrs)
                                {
                                    var attr = (MvcSpreadEventExcludeAttribute)obj;
                                    if (Array.IndexOf(attr.GroupNames, spread.GroupName) != -1)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

    }

    /// <summary>
    /// Non-generic base, so the broker can read the attached delegate and its target method without
    /// knowing the generic arguments chosen at run time.
    /// </summary>
    internal abstract class DynamicHandler
    {
        public abstract Delegate Delegate { get; }

        /// <summary>
        /// The controller method the delegate calls.
        /// </summary>
        public abstract MethodInfo Handler { get; }
    }

    /// <summary>
    /// HandlerType is the event's delegate type and EventArgsType its argument type; an instance
    /// holds one controller and one method and turns each event call into a call on that method.
    /// </summary>
    internal class DynamicHandler<HandlerType, EventArgsType> : DynamicHandler
            where EventArgsType : EventArgs
    {
        private IController controller;
        private MethodInfo handler;
        private Delegate @delegate;

        public DynamicHandler(IController controller, MethodInfo handler)
        {
            this.controller = controller;
            this.handler = handler;
            // The EventHandler is built only to obtain OnEvent's MethodInfo; CreateDelegate then
            // binds that method to this instance under the event's own delegate type, which must
            // match the (object, EventArgsType) signature.
            this.@delegate = Delegate.CreateDelegate(typeof(HandlerType), this, new EventHandler<EventArgsType>(OnEvent).Method);
        }

        public override Delegate Delegate
        {
            get { return this.@delegate; }
        }

        public override MethodInfo Handler
        {
            get { return this.handler; }
        }

        private void OnEvent(object sender, EventArgsType e)
        {
            // The call goes through reflection, so an exception thrown by the controller method
            // reaches the spread wrapped in a TargetInvocationException.
            this.handler.Invoke(this.controller, new object[] { sender, e });
        }
    }

    /// <summary>
    /// Wraps the controller method chosen for an event; instances live in the static cache and
    /// carry no per-request state.
    /// </summary>
    internal class SpreadHandlerMethod
    {
        public SpreadHandlerMethod(MethodInfo handler)
        {
            this.handler = handler;
        }

        private MethodInfo handler;
        public MethodInfo Handler
        {
            get { return this.handler; }
        }
    }
}
