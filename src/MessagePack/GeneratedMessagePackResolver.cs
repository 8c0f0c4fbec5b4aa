#pragma warning disable 219
#pragma warning disable 618

namespace MessagePack
{
    using System;
    using MessagePack.Formatters;

    /// <summary>
    /// Holds no instance state; the only state is the lookup table and the per-T cached formatter,
    /// both set once by static constructors, so later reads need no locking.
    /// </summary>
    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// Shared entry point; the private constructor below keeps callers from making more
        /// instances, though any instance would share the same static caches.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        GeneratedMessagePackResolver()
        {

        }

        /// <summary>
        /// Returns the cached formatter for T with no lookup after the first call; for a type not
        /// in the table the result is null, e.g. GetFormatter&lt;string&gt;() yields null.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The runtime keeps a separate Formatter field per closed T, so each T's static
        /// constructor runs once and every later call reuses its result.
        /// </summary>
        static class FormatterCache<T>
        {
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                // Runs once per T, so the fresh formatter the helper creates becomes the single
                // shared formatter for that type.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // When the helper returns null, Formatter keeps its default of null; the cast
                // cannot fail because the index found for typeof(T) selects a formatter built for
                // exactly T.
                if (f != null)
                {
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        /// <summary>
        /// Dispatches in two steps: Type to small integer through the dictionary, then integer to a
        /// new formatter through the switch; adding a type needs an entry in both, with matching
        /// indices.
        /// </summary>
        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

            static GeneratedMessagePackResolverGetFormatterHelper()
            {
                // Capacity 9 equals the entry count; e.g. typeof(BatchDataToPython) maps to 4 and
                // case 4 builds BatchDataToPythonFormatter, so renumbering one side without the
                // other hands out the wrong formatter, and a duplicate type here makes the static
                // constructor throw.
                lookup = new global::System.Collections.Generic.Dictionary<Type, int>(9)
                {
                    {typeof(global::System.Collections.Generic.List<global::SingleEnvActionFromPython>), 0 },
                    {typeof(global::System.Collections.Generic.List<global::SingleEnvDataToPython>), 1 },
                    {typeof(global::AgentObservationData), 2 },
                    {typeof(global::BatchActionFromPython), 3 },
                    {typeof(global::BatchDataToPython), 4 },
                    {typeof(global::EnvironmentStateData), 5 },
                    {typeof(global::SingleEnvActionFromPython), 6 },
                    {typeof(global::SingleEnvDataToPython), 7 },
                    {typeof(global::TargetObservationData), 8 },
                };
            }

            /// <summary>
            /// Builds a new formatter on each call, but FormatterCache&lt;T&gt; calls it only once
            /// per T; types absent from the table and indices without a case both yield null.
            /// </summary>
            internal static object GetFormatter(Type t)
            {
                int key;
                // Lookup uses exact Type equality, so a subclass of a listed class, or a List of
                // another element type, is not found and gets null.
                if (!lookup.TryGetValue(t, out key)) return null;

                switch (key)
                {
                    // The two list entries use the library ListFormatter, which gets its element
                    // formatter from options.Resolver, so elements reach the class formatters here
                    // only when that resolver includes this one.
                    case 0: return new MessagePack.Formatters.ListFormatter<global::SingleEnvActionFromPython>();
                    case 1: return new MessagePack.Formatters.ListFormatter<global::SingleEnvDataToPython>();
                    case 2: return new GeneratedMessagePackResolver.AgentObservationDataFormatter();
                    case 3: return new GeneratedMessagePackResolver.BatchActionFromPythonFormatter();
                    case 4: return new GeneratedMessagePackResolver.BatchDataToPythonFormatter();
                    case 5: return new GeneratedMessagePackResolver.EnvironmentStateDataFormatter();
                    case 6: return new GeneratedMessagePackResolver.SingleEnvActionFromPythonFormatter();
                    case 7: return new GeneratedMessagePackResolver.SingleEnvDataToPythonFormatter();
                    case 8: return new GeneratedMessagePackResolver.TargetObservationDataFormatter();
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Writes and reads AgentObservationData as a four-entry map whose values are all float
        /// lists.
        /// </summary>
        internal sealed class AgentObservationDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::AgentObservationData>
        {
            /// <summary>
            /// A null object becomes a single nil; otherwise the header count of 4 must equal the
            /// number of key/value pairs written below, or a reader would take the following data
            /// as part of this map.
            /// </summary>
            public void Serialize(ref MessagePackWriter writer, global::AgentObservationData value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(4);

                // Each key is written as prebuilt raw bytes, leading byte included, so no string
                // encoding happens at write time; GetFormatterWithVerify throws if
                // options.Resolver has no List<float> formatter.
                writer.WriteRaw(GetSpan_Position());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.Position, options);

                writer.WriteRaw(GetSpan_Rotation());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.Rotation, options);

                writer.WriteRaw(GetSpan_Velocity());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.Velocity, options);

                // Keys go out in this fixed order, but Deserialize accepts them in any order.
                writer.WriteRaw(GetSpan_ForwardVector());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.ForwardVector, options);
            }

            /// <summary>
            /// Nil returns null; otherwise fields missing from the map keep the defaults from the
            /// parameterless constructor, and a key that appears twice keeps its last value.
            /// </summary>
            public global::AgentObservationData Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                // DepthStep raises the reader's nesting depth and throws once it passes the limit
                // in options.Security; the matching decrement comes after the loop.
                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                // ReadMapHeader gives the number of pairs, and every loop pass consumes exactly
                // one key and one value so the reader ends just past this map.
                var length = reader.ReadMapHeader();
                var ____result = new global::AgentObservationData();

                for (int i = 0; i < length; i++)
                {
                    // The key is read as raw bytes without building a string, so every match below
                    // is an exact, case-sensitive byte comparison.
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    // Three known keys are 8 bytes long and share one case, told apart by GetKey;
                    // the only 13-byte key is compared byte for byte.
                    switch (____stringKey.Length)
                    {
                        case 8:
                            // GetKey packs the key bytes into a ulong and advances the span it is
                            // given; each case constant is the packed form of one known key, so a
                            // single integer compare replaces a byte loop.
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                case 7957695015159099250uL: ____result.Rotation = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); break;
                                case 7957695015293251440uL: ____result.Position = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); break;
                                case 8751735851679769974uL: ____result.Velocity = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); break;
                                // A key of a known length but unknown content still has its value
                                // skipped, which keeps the reader positioned on the next key.
                                default: reader.Skip(); break;
                            }
                            break;
                        case 13:
                            // GetSpan_ForwardVector holds 14 bytes; Slice(1) drops the leading
                            // byte that Serialize writes before the name, leaving the 13 bytes
                            // compared against the key read here.
                            if (____stringKey.SequenceEqual(GetSpan_ForwardVector().Slice(1))) { ____result.ForwardVector = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        default:
                            // No known key has any other length, so the whole value is skipped,
                            // nested maps or arrays included.
                            reader.Skip();
                            break;
                    }
                }

                // Undoes the DepthStep above so values read after this object are measured from
                // the same depth.
                reader.Depth--;
                return ____result;
            }

            /// <summary>
            /// Each span is a complete raw key: used as-is by Serialize and with its first byte
            /// dropped by Deserialize, so its length is always one more than the length case that
            /// matches it.
            /// </summary>
            private static global::System.ReadOnlySpan<byte> GetSpan_Position() { return new byte[] { 168, 112, 111, 115, 105, 116, 105, 111, 110 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_Rotation() { return new byte[] { 168, 114, 111, 116, 97, 116, 105, 111, 110 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_Velocity() { return new byte[] { 168, 118, 101, 108, 111, 99, 105, 116, 121 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_ForwardVector() { return new byte[] { 173, 102, 111, 114, 119, 97, 114, 100, 86, 101, 99, 116, 111, 114 }; }
        }

        /// <summary>
        /// Writes and reads BatchActionFromPython as a one-entry map holding its list of
        /// per-environment actions.
        /// </summary>
        internal sealed class BatchActionFromPythonFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BatchActionFromPython>
        {
            public void Serialize(ref MessagePackWriter writer, global::BatchActionFromPython value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                // A null ActionsList is passed to the list formatter rather than left out, so the
                // map always has exactly one pair.
                writer.WriteMapHeader(1);

                writer.WriteRaw(GetSpan_ActionsList());
                // Uses the List formatter registered at index 0, which in turn needs
                // SingleEnvActionFromPythonFormatter for each element.
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::SingleEnvActionFromPython>>().Serialize(ref writer, value.ActionsList, options);
            }

            /// <summary>
            /// Same map-reading pattern as AgentObservationData; a map without the key leaves
            /// ActionsList at its constructor default.
            /// </summary>
            public global::BatchActionFromPython Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::BatchActionFromPython();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    switch (____stringKey.Length)
                    {
                        case 11:
                            // The 12-byte span minus its leading byte gives the 11 bytes compared
                            // here; any other 11-byte key is skipped.
                            if (____stringKey.SequenceEqual(GetSpan_ActionsList().Slice(1))) { ____result.ActionsList = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::SingleEnvActionFromPython>>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // Restores the depth raised by DepthStep before returning.
                reader.Depth--;
                return ____result;
            }

            private static global::System.ReadOnlySpan<byte> GetSpan_ActionsList() { return new byte[] { 171, 97, 99, 116, 105, 111, 110, 115, 76, 105, 115, 116 }; }
        }

        /// <summary>
        /// Writes and reads BatchDataToPython as a one-entry map holding its list of
        /// per-environment data.
        /// </summary>
        internal sealed class BatchDataToPythonFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BatchDataToPython>
        {
            public void Serialize(ref MessagePackWriter writer, global::BatchDataToPython value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(1);

                writer.WriteRaw(GetSpan_EnvDataList());
                // Uses the List formatter registered at index 1, which needs
                // SingleEnvDataToPythonFormatter for each element.
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::SingleEnvDataToPython>>().Serialize(ref writer, value.EnvDataList, options);
            }

            /// <summary>
            /// An empty map yields an object with EnvDataList at its constructor default.
            /// </summary>
            public global::BatchDataToPython Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::BatchDataToPython();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    switch (____stringKey.Length)
                    {
                        case 11:
                            // EnvDataList is the only key with 11 bytes in this type, so one byte
                            // comparison settles the match.
                            if (____stringKey.SequenceEqual(GetSpan_EnvDataList().Slice(1))) { ____result.EnvDataList = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::SingleEnvDataToPython>>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                reader.Depth--;
                return ____result;
            }

            private static global::System.ReadOnlySpan<byte> GetSpan_EnvDataList() { return new byte[] { 171, 101, 110, 118, 68, 97, 116, 97, 76, 105, 115, 116 }; }
        }

        /// <summary>
        /// Writes and reads EnvironmentStateData as a five-entry map of two nested objects, one
        /// float list and two scalars.
        /// </summary>
        internal sealed class EnvironmentStateDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::EnvironmentStateData>
        {
            public void Serialize(ref MessagePackWriter writer, global::EnvironmentStateData value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(5);

                writer.WriteRaw(GetSpan_AgentData());
                // Nested objects go through the resolver, and a null AgentData or TargetData is
                // still written, as nil, by that formatter's own null check.
                formatterResolver.GetFormatterWithVerify<global::AgentObservationData>().Serialize(ref writer, value.AgentData, options);

                writer.WriteRaw(GetSpan_TargetData());
                formatterResolver.GetFormatterWithVerify<global::TargetObservationData>().Serialize(ref writer, value.TargetData, options);

                writer.WriteRaw(GetSpan_RelativeDirectionToTarget());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.RelativeDirectionToTarget, options);

                writer.WriteRaw(GetSpan_DistanceToTarget());
                // Scalars are written directly: the float in single-precision form, the int in the
                // shortest integer form that holds it.
                writer.Write(value.DistanceToTarget);

                writer.WriteRaw(GetSpan_RemainingStepsInEpisode());
                writer.Write(value.RemainingStepsInEpisode);
            }

            /// <summary>
            /// Mirrors Serialize but accepts keys in any order and ignores extra keys.
            /// </summary>
            public global::EnvironmentStateData Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::EnvironmentStateData();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    // Every key here has a distinct length (9, 10, 25, 16, 23), so one byte
                    // comparison per length is enough and no GetKey switch is needed.
                    switch (____stringKey.Length)
                    {
                        case 9:
                            if (____stringKey.SequenceEqual(GetSpan_AgentData().Slice(1))) { ____result.AgentData = formatterResolver.GetFormatterWithVerify<global::AgentObservationData>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        case 10:
                            if (____stringKey.SequenceEqual(GetSpan_TargetData().Slice(1))) { ____result.TargetData = formatterResolver.GetFormatterWithVerify<global::TargetObservationData>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        case 25:
                            if (____stringKey.SequenceEqual(GetSpan_RelativeDirectionToTarget().Slice(1))) { ____result.RelativeDirectionToTarget = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        case 16:
                            // ReadSingle also converts integer and double encodings, so the sender
                            // need not use float32 for this value.
                            if (____stringKey.SequenceEqual(GetSpan_DistanceToTarget().Slice(1))) { ____result.DistanceToTarget = reader.ReadSingle(); } else { reader.Skip(); }
                            break;
                        case 23:
                            // ReadInt32 throws if the stored integer does not fit in an int.
                            if (____stringKey.SequenceEqual(GetSpan_RemainingStepsInEpisode().Slice(1))) { ____result.RemainingStepsInEpisode = reader.ReadInt32(); } else { reader.Skip(); }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // Restores the depth raised by DepthStep so sibling values are checked against the
                // same limit.
                reader.Depth--;
                return ____result;
            }

            private static global::System.ReadOnlySpan<byte> GetSpan_AgentData() { return new byte[] { 169, 97, 103, 101, 110, 116, 68, 97, 116, 97 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_TargetData() { return new byte[] { 170, 116, 97, 114, 103, 101, 116, 68, 97, 116, 97 }; }
            /// <summary>
            /// 26 bytes on the wire; the last 25 are what the length-25 case compares.
            /// </summary>
            private static global::System.ReadOnlySpan<byte> GetSpan_RelativeDirectionToTarget() { return new byte[] { 185, 114, 101, 108, 97, 116, 105, 118, 101, 68, 105, 114, 101, 99, 116, 105, 111, 110, 84, 111, 84, 97, 114, 103, 101, 116 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_DistanceToTarget() { return new byte[] { 176, 100, 105, 115, 116, 97, 110, 99, 101, 84, 111, 84, 97, 114, 103, 101, 116 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_RemainingStepsInEpisode() { return new byte[] { 183, 114, 101, 109, 97, 105, 110, 105, 110, 103, 83, 116, 101, 112, 115, 73, 110, 69, 112, 105, 115, 111, 100, 101 }; }
        }

        /// <summary>
        /// Writes and reads SingleEnvActionFromPython as a three-entry map of an id, a float array
        /// and an optional float.
        /// </summary>
        internal sealed class SingleEnvActionFromPythonFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::SingleEnvActionFromPython>
        {
            public void Serialize(ref MessagePackWriter writer, global::SingleEnvActionFromPython value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(3);

                writer.WriteRaw(GetSpan_EnvId());
                writer.Write(value.EnvId);

                writer.WriteRaw(GetSpan_Action());
                // Action is a float array rather than a list, so it needs a float[] formatter from
                // options.Resolver.
                formatterResolver.GetFormatterWithVerify<float[]>().Serialize(ref writer, value.Action, options);

                writer.WriteRaw(GetSpan_NextResetProximityFactor());
                // The nullable formatter writes nil when NextResetProximityFactor has no value and
                // a float otherwise, so the key is present either way.
                formatterResolver.GetFormatterWithVerify<System.Nullable<float>>().Serialize(ref writer, value.NextResetProximityFactor, options);
            }

            /// <summary>
            /// Missing keys leave fields at their constructor defaults; for
            /// NextResetProximityFactor that differs from an explicit nil only if the constructor
            /// sets a value.
            /// </summary>
            public global::SingleEnvActionFromPython Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::SingleEnvActionFromPython();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    // The 5- and 6-byte cases each hold one known key and still use GetKey; the
                    // 24-byte key is longer than the 8 bytes a ulong holds, so it is compared byte
                    // for byte.
                    switch (____stringKey.Length)
                    {
                        case 5:
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                // ReadInt32 throws on nil or on a non-integer value, so EnvId must
                                // arrive as an integer.
                                case 430729227877uL: ____result.EnvId = reader.ReadInt32(); break;
                                default: reader.Skip(); break;
                            }
                            break;
                        case 6:
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                case 121424789660513uL: ____result.Action = formatterResolver.GetFormatterWithVerify<float[]>().Deserialize(ref reader, options); break;
                                default: reader.Skip(); break;
                            }
                            break;
                        case 24:
                            // A nil value sets NextResetProximityFactor to null; a float sets it
                            // to that value.
                            if (____stringKey.SequenceEqual(GetSpan_NextResetProximityFactor().Slice(1))) { ____result.NextResetProximityFactor = formatterResolver.GetFormatterWithVerify<System.Nullable<float>>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // Restores the depth raised by DepthStep.
                reader.Depth--;
                return ____result;
            }

            private static global::System.ReadOnlySpan<byte> GetSpan_EnvId() { return new byte[] { 165, 101, 110, 118, 73, 100 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_Action() { return new byte[] { 166, 97, 99, 116, 105, 111, 110 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_NextResetProximityFactor() { return new byte[] { 184, 110, 101, 120, 116, 82, 101, 115, 101, 116, 80, 114, 111, 120, 105, 109, 105, 116, 121, 70, 97, 99, 116, 111, 114 }; }
        }

        /// <summary>
        /// Writes and reads SingleEnvDataToPython as a four-entry map of an id, a nested
        /// observation, a reward and a done flag.
        /// </summary>
        internal sealed class SingleEnvDataToPythonFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::SingleEnvDataToPython>
        {
            public void Serialize(ref MessagePackWriter writer, global::SingleEnvDataToPython value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(4);

                writer.WriteRaw(GetSpan_EnvId());
                writer.Write(value.EnvId);

                writer.WriteRaw(GetSpan_Observation());
                // Observation is written by EnvironmentStateDataFormatter, which nests the agent
                // and target maps, so one element carries maps two levels below its own.
                formatterResolver.GetFormatterWithVerify<global::EnvironmentStateData>().Serialize(ref writer, value.Observation, options);

                writer.WriteRaw(GetSpan_Reward());
                writer.Write(value.Reward);

                writer.WriteRaw(GetSpan_IsDone());
                // IsDone is written as a boolean, and Deserialize reads it with ReadBoolean, which
                // accepts only boolean encodings.
                writer.Write(value.IsDone);
            }

            /// <summary>
            /// Each nested map read below takes its own DepthStep, so deep observations count
            /// against the same depth limit.
            /// </summary>
            public global::SingleEnvDataToPython Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::SingleEnvDataToPython();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    // Reward and IsDone both have 6-byte keys, so the length-6 case needs GetKey
                    // to tell them apart; EnvId and Observation are the only 5- and 11-byte keys.
                    switch (____stringKey.Length)
                    {
                        case 5:
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                case 430729227877uL: ____result.EnvId = reader.ReadInt32(); break;
                                default: reader.Skip(); break;
                            }
                            break;
                        case 11:
                            if (____stringKey.SequenceEqual(GetSpan_Observation().Slice(1))) { ____result.Observation = formatterResolver.GetFormatterWithVerify<global::EnvironmentStateData>().Deserialize(ref reader, options); } else { reader.Skip(); }
                            break;
                        case 6:
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                // ReadSingle also converts integer and double encodings into
                                // Reward.
                                case 110442424264050uL: ____result.Reward = reader.ReadSingle(); break;
                                case 111524987564905uL: ____result.IsDone = reader.ReadBoolean(); break;
                                default: reader.Skip(); break;
                            }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // Restores the depth raised by DepthStep before the caller reads the next element.
                reader.Depth--;
                return ____result;
            }

            private static global::System.ReadOnlySpan<byte> GetSpan_EnvId() { return new byte[] { 165, 101, 110, 118, 73, 100 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_Observation() { return new byte[] { 171, 111, 98, 115, 101, 114, 118, 97, 116, 105, 111, 110 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_Reward() { return new byte[] { 166, 114, 101, 119, 97, 114, 100 }; }
            private static global::System.ReadOnlySpan<byte> GetSpan_IsDone() { return new byte[] { 166, 105, 115, 68, 111, 110, 101 }; }
        }

        /// <summary>
        /// Writes and reads TargetObservationData as a one-entry map holding a position list.
        /// </summary>
        internal sealed class TargetObservationDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::TargetObservationData>
        {
            public void Serialize(ref MessagePackWriter writer, global::TargetObservationData value, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                var formatterResolver = options.Resolver;
                writer.WriteMapHeader(1);

                writer.WriteRaw(GetSpan_Position());
                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Serialize(ref writer, value.Position, options);
            }

            public global::TargetObservationData Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return null;
                }

                // Raises the nesting depth; the matching decrement follows the loop.
                options.Security.DepthStep(ref reader);
                var formatterResolver = options.Resolver;
                var length = reader.ReadMapHeader();
                var ____result = new global::TargetObservationData();

                for (int i = 0; i < length; i++)
                {
                    var ____stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                    switch (____stringKey.Length)
                    {
                        case 8:
                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref ____stringKey))
                            {
                                // Same packed constant as the Position case in
                                // AgentObservationDataFormatter, since both compare the same key
                                // bytes.
                                case 7957695015293251440uL: ____result.Position = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<float>>().Deserialize(ref reader, options); break;
                                default: reader.Skip(); break;
                            }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                reader.Depth--;
                return ____result;
            }

            /// <summary>
            /// Same bytes as GetSpan_Position in AgentObservationDataFormatter; each formatter
            /// keeps its own copy, so a key change must be made in both.
            /// </summary>
            private static global::System.ReadOnlySpan<byte> GetSpan_Position() { return new byte[] { 168, 112, 111, 115, 105, 116, 105, 111, 110 }; }
        }
    }
}

#pragma warning restore 219
#pragma warning restore 618
