/*
 * Declares further completion events of the DBService SOAP client for weather, message and
 * ny_Upload calls, each backed by a ...Handlers field of its own delegate type. Every add and
 * remove accessor runs the same compare-and-swap loop. It reads the current delegate, builds a new
 * one with Delegate.Combine or Delegate.Remove, and publishes it with Interlocked.CompareExchange
 * only if the field still holds the instance the pass started from; otherwise it retries from the
 * value the exchange returned. Because delegates are immutable, the field only moves between
 * complete invocation lists, and concurrent subscribe and unsubscribe calls through these
 * accessors each end up applied without a lock.
 */
namespace DBServiceClient.DBClient {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Threading;
    using System.Xml.Serialization;
    
    /// <remarks/>
    public partial class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetCurrentWeatherListCompletedEventHandler GetCurrentWeatherListCompleted {
            // Appends value to GetCurrentWeatherListCompletedHandlers. The loop repeats only while
            // another thread replaced the field between this pass's read and its exchange.
            add {
                // This first read is plain. If it is already stale, the exchange fails and hands
                // back the current value, which costs one more pass but loses no update.
                GetCurrentWeatherListCompletedEventHandler seen = this.GetCurrentWeatherListCompletedHandlers;
                // before is the exact instance this pass builds on and expects still to find in
                // the field.
                GetCurrentWeatherListCompletedEventHandler before;
                // The loop test casts to object so that it compares references. Delegate ==
                // compares invocation lists by value, so an equal but distinct instance written by
                // another thread would end the loop even though this pass's exchange was not
                // applied.
                do {
                    // Each retry starts from the value the failed exchange returned, so the field
                    // is not read again separately.
                    before = seen;
                    // CompareExchange stores the combined delegate only if the field still
                    // references before, and it always returns what the field held.
                    // Delegate.Combine returns Delegate, so the cast to the event's type is needed
                    // for the generic ref overload.
                    seen = Interlocked.CompareExchange(ref this.GetCurrentWeatherListCompletedHandlers, (GetCurrentWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            // Removes value with the same retry pattern as add, so a concurrent add and remove
            // each end up applied.
            remove {
                GetCurrentWeatherListCompletedEventHandler seen = this.GetCurrentWeatherListCompletedHandlers;
                GetCurrentWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegate.Remove drops the last occurrence of value's list and returns null
                    // once nothing is left, which leaves the field null. If value is null or not
                    // subscribed, it returns before itself, so the exchange succeeds on the first
                    // pass and changes nothing.
                    seen = Interlocked.CompareExchange(ref this.GetCurrentWeatherListCompletedHandlers, (GetCurrentWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetCurrentWeatherListByCityIdsCompletedEventHandler GetCurrentWeatherListByCityIdsCompleted {
            // Traced with concurrent adds: with the field [A], threads adding B and C both read
            // [A]. One exchange stores [A,B]; the other fails, gets [A,B] back, rebuilds [A,B,C]
            // and stores that.
            add {
                GetCurrentWeatherListByCityIdsCompletedEventHandler seen = this.GetCurrentWeatherListByCityIdsCompletedHandlers;
                GetCurrentWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    // Combine(null, value) returns value itself, so the first subscriber becomes
                    // the field's whole delegate with no wrapper.
                    seen = Interlocked.CompareExchange(ref this.GetCurrentWeatherListByCityIdsCompletedHandlers, (GetCurrentWeatherListByCityIdsCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            // Removal mirrors add. A removal that races an add is retried on top of the added
            // handler rather than writing back an older list.
            remove {
                GetCurrentWeatherListByCityIdsCompletedEventHandler seen = this.GetCurrentWeatherListByCityIdsCompletedHandlers;
                GetCurrentWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    // Traced with the field [A,B,A]: removing A gives [A,B], because
                    // Delegate.Remove takes the last occurrence, not the first.
                    seen = Interlocked.CompareExchange(ref this.GetCurrentWeatherListByCityIdsCompletedHandlers, (GetCurrentWeatherListByCityIdsCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindCurrentWeatherByCityIdCompletedEventHandler FindCurrentWeatherByCityIdCompleted {
            // Combine(before, null) returns before, so adding null writes back the same reference
            // and the loop exits on its first pass.
            add {
                FindCurrentWeatherByCityIdCompletedEventHandler seen = this.FindCurrentWeatherByCityIdCompletedHandlers;
                FindCurrentWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // ref requires a variable, so FindCurrentWeatherByCityIdCompletedHandlers has
                    // to be a field rather than an ordinary property for this call to compile.
                    seen = Interlocked.CompareExchange(ref this.FindCurrentWeatherByCityIdCompletedHandlers, (FindCurrentWeatherByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                // Two removals of different handlers, traced: from [A,B], one thread removes A and
                // stores [B]. The other thread's exchange for removing B fails, and its retry
                // removes B from [B], leaving null.
                FindCurrentWeatherByCityIdCompletedEventHandler seen = this.FindCurrentWeatherByCityIdCompletedHandlers;
                FindCurrentWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // Traced with a concurrent add: from [A,B], this pass builds [B] while another
                    // thread adds C to make [A,B,C]. The exchange fails, and the retry removes A
                    // from [A,B,C] to store [B,C].
                    seen = Interlocked.CompareExchange(ref this.FindCurrentWeatherByCityIdCompletedHandlers, (FindCurrentWeatherByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindIssueTimeByCityIdCompletedEventHandler FindIssueTimeByCityIdCompleted {
            // Each pass allocates a fresh combined delegate. One that loses the exchange is simply
            // dropped, as nothing else refers to it.
            add {
                FindIssueTimeByCityIdCompletedEventHandler seen = this.FindIssueTimeByCityIdCompletedHandlers;
                FindIssueTimeByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegate lists are immutable, so a list read elsewhere before this exchange
                    // keeps its old entries. The new handler appears only in lists read
                    // afterwards.
                    seen = Interlocked.CompareExchange(ref this.FindIssueTimeByCityIdCompletedHandlers, (FindIssueTimeByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                // Removal reads the field the same way as add. A stale read here leads to a failed
                // exchange and a retry, never to writing back a list that misses a concurrent
                // change.
                FindIssueTimeByCityIdCompletedEventHandler seen = this.FindIssueTimeByCityIdCompletedHandlers;
                FindIssueTimeByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // A multicast value is removed only where its whole list appears as a
                    // contiguous run. From [A,B,C], removing [B,C] leaves [A], but removing [A,C]
                    // leaves the list unchanged.
                    seen = Interlocked.CompareExchange(ref this.FindIssueTimeByCityIdCompletedHandlers, (FindIssueTimeByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindIssueTimeListByCityIdCompletedEventHandler FindIssueTimeListByCityIdCompleted {
            // The loop has no retry limit. It ends as soon as one exchange finds its expected
            // instance, and only contention on this one field delays that.
            add {
                FindIssueTimeListByCityIdCompletedEventHandler seen = this.FindIssueTimeListByCityIdCompletedHandlers;
                FindIssueTimeListByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // A multicast value is appended whole and in order: adding [B,C] to [A] stores
                    // [A,B,C].
                    seen = Interlocked.CompareExchange(ref this.FindIssueTimeListByCityIdCompletedHandlers, (FindIssueTimeListByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindIssueTimeListByCityIdCompletedEventHandler seen = this.FindIssueTimeListByCityIdCompletedHandlers;
                FindIssueTimeListByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegate.Remove matches by delegate equality, meaning target and method. A
                    // separately created delegate for the same method and target therefore removes
                    // the entry.
                    seen = Interlocked.CompareExchange(ref this.FindIssueTimeListByCityIdCompletedHandlers, (FindIssueTimeListByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SaveWeatherListCompletedEventHandler SaveWeatherListCompleted {
            // SaveWeatherListCompletedHandlers is independent of the member behind
            // SaveWeatherCompleted in DBService.EventAccessors.cs, so a handler must be added to
            // each event separately.
            add {
                SaveWeatherListCompletedEventHandler seen = this.SaveWeatherListCompletedHandlers;
                SaveWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    // Only the thread whose exchange still sees before in the field wins a round.
                    // The others rebuild on the winner's list.
                    seen = Interlocked.CompareExchange(ref this.SaveWeatherListCompletedHandlers, (SaveWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SaveWeatherListCompletedEventHandler seen = this.SaveWeatherListCompletedHandlers;
                SaveWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing a handler that was added twice takes off one copy per call: [A,A]
                    // becomes [A], then null.
                    seen = Interlocked.CompareExchange(ref this.SaveWeatherListCompletedHandlers, (SaveWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetWeatherListCompletedEventHandler GetWeatherListCompleted {
            // The two locals keep the last value seen apart from the base of the current attempt.
            // Merging them would lose the comparison the loop test needs.
            add {
                GetWeatherListCompletedEventHandler seen = this.GetWeatherListCompletedHandlers;
                GetWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.GetWeatherListCompletedHandlers, (GetWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetWeatherListCompletedEventHandler seen = this.GetWeatherListCompletedHandlers;
                GetWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    // When the field is already null, Delegate.Remove(null, value) returns null,
                    // so removal from an empty event succeeds at once and leaves it null.
                    seen = Interlocked.CompareExchange(ref this.GetWeatherListCompletedHandlers, (GetWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetWeatherListByCityIdsCompletedEventHandler GetWeatherListByCityIdsCompleted {
            // GetWeatherListByCityIdsCompleted and GetWeatherListCompleted keep separate fields,
            // so subscribing to one does not subscribe to the other.
            add {
                GetWeatherListByCityIdsCompletedEventHandler seen = this.GetWeatherListByCityIdsCompletedHandlers;
                GetWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    // The types of seen, before and the cast must all match the field's delegate
                    // type, because the generic CompareExchange takes all three as the same T.
                    seen = Interlocked.CompareExchange(ref this.GetWeatherListByCityIdsCompletedHandlers, (GetWeatherListByCityIdsCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetWeatherListByCityIdsCompletedEventHandler seen = this.GetWeatherListByCityIdsCompletedHandlers;
                GetWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    // Any change of reference between this pass's read and its exchange sends the
                    // loop round again, whichever accessor made the change.
                    seen = Interlocked.CompareExchange(ref this.GetWeatherListByCityIdsCompletedHandlers, (GetWeatherListByCityIdsCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindWeatherByCityIdCompletedEventHandler FindWeatherByCityIdCompleted {
            add {
                FindWeatherByCityIdCompletedEventHandler seen = this.FindWeatherByCityIdCompletedHandlers;
                FindWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.FindWeatherByCityIdCompletedHandlers, (FindWeatherByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindWeatherByCityIdCompletedEventHandler seen = this.FindWeatherByCityIdCompletedHandlers;
                FindWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    // Unsubscribing a handler that another thread removes first causes no error.
                    // The retry rebuilds from a list without the handler, Delegate.Remove returns
                    // that list unchanged, and the exchange succeeds.
                    seen = Interlocked.CompareExchange(ref this.FindWeatherByCityIdCompletedHandlers, (FindWeatherByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageCompletedEventHandler StoreMessageCompleted {
            // Handlers end up in the order in which their exchanges succeeded, not the order in
            // which the add calls began.
            add {
                StoreMessageCompletedEventHandler seen = this.StoreMessageCompletedHandlers;
                StoreMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.StoreMessageCompletedHandlers, (StoreMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageCompletedEventHandler seen = this.StoreMessageCompletedHandlers;
                StoreMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.StoreMessageCompletedHandlers, (StoreMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageWithCTCheckCompletedEventHandler StoreMessageWithCTCheckCompleted {
            // StoreMessageWithCTCheckCompleted keeps its own field, separate from
            // StoreMessageCompleted and StoreMessageWithCCheckCompleted.
            add {
                StoreMessageWithCTCheckCompletedEventHandler seen = this.StoreMessageWithCTCheckCompletedHandlers;
                StoreMessageWithCTCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.StoreMessageWithCTCheckCompletedHandlers, (StoreMessageWithCTCheckCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageWithCTCheckCompletedEventHandler seen = this.StoreMessageWithCTCheckCompletedHandlers;
                StoreMessageWithCTCheckCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing from StoreMessageWithCTCheckCompleted leaves a copy of the same
                    // handler on StoreMessageWithCCheckCompleted in place.
                    seen = Interlocked.CompareExchange(ref this.StoreMessageWithCTCheckCompletedHandlers, (StoreMessageWithCTCheckCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageWithCCheckCompletedEventHandler StoreMessageWithCCheckCompleted {
            add {
                StoreMessageWithCCheckCompletedEventHandler seen = this.StoreMessageWithCCheckCompletedHandlers;
                StoreMessageWithCCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.StoreMessageWithCCheckCompletedHandlers, (StoreMessageWithCCheckCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageWithCCheckCompletedEventHandler seen = this.StoreMessageWithCCheckCompletedHandlers;
                StoreMessageWithCCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.StoreMessageWithCCheckCompletedHandlers, (StoreMessageWithCCheckCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event PopMessagesCompletedEventHandler PopMessagesCompleted {
            // PopMessagesCompleted and PopCategoryMessagesCompleted keep separate fields, so a
            // handler added to one is not in the other's list.
            add {
                PopMessagesCompletedEventHandler seen = this.PopMessagesCompletedHandlers;
                PopMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.PopMessagesCompletedHandlers, (PopMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                PopMessagesCompletedEventHandler seen = this.PopMessagesCompletedHandlers;
                PopMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    // With [A,B] and value B, Delegate.Remove yields [A]. The exchange stores it
                    // only if the field still holds that same [A,B] instance.
                    seen = Interlocked.CompareExchange(ref this.PopMessagesCompletedHandlers, (PopMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event PopCategoryMessagesCompletedEventHandler PopCategoryMessagesCompleted {
            add {
                PopCategoryMessagesCompletedEventHandler seen = this.PopCategoryMessagesCompletedHandlers;
                PopCategoryMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    // A handler already in the list is appended again, not ignored: adding A to
                    // [A] stores [A,A].
                    seen = Interlocked.CompareExchange(ref this.PopCategoryMessagesCompletedHandlers, (PopCategoryMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                PopCategoryMessagesCompletedEventHandler seen = this.PopCategoryMessagesCompletedHandlers;
                PopCategoryMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing A from [A,B,A,C] leaves [A,B,C]; only the later A goes.
                    seen = Interlocked.CompareExchange(ref this.PopCategoryMessagesCompletedHandlers, (PopCategoryMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DeleteMessageCompletedEventHandler DeleteMessageCompleted {
            // DeleteMessageCompleted and DeleteMessagesCompleted use separate fields, so each
            // needs its own subscription.
            add {
                DeleteMessageCompletedEventHandler seen = this.DeleteMessageCompletedHandlers;
                DeleteMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.DeleteMessageCompletedHandlers, (DeleteMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DeleteMessageCompletedEventHandler seen = this.DeleteMessageCompletedHandlers;
                DeleteMessageCompletedEventHandler before;
                do {
                    before = seen;
                    // If the list holds only value, Delegate.Remove returns null and the exchange
                    // sets the field back to null.
                    seen = Interlocked.CompareExchange(ref this.DeleteMessageCompletedHandlers, (DeleteMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DelayMessageCompletedEventHandler DelayMessageCompleted {
            add {
                DelayMessageCompletedEventHandler seen = this.DelayMessageCompletedHandlers;
                DelayMessageCompletedEventHandler before;
                do {
                    before = seen;
                    // Two threads adding the same handler at once both succeed in turn, which
                    // leaves it in the list twice.
                    seen = Interlocked.CompareExchange(ref this.DelayMessageCompletedHandlers, (DelayMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DelayMessageCompletedEventHandler seen = this.DelayMessageCompletedHandlers;
                DelayMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.DelayMessageCompletedHandlers, (DelayMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DeleteMessagesCompletedEventHandler DeleteMessagesCompleted {
            add {
                DeleteMessagesCompletedEventHandler seen = this.DeleteMessagesCompletedHandlers;
                DeleteMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.DeleteMessagesCompletedHandlers, (DeleteMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DeleteMessagesCompletedEventHandler seen = this.DeleteMessagesCompletedHandlers;
                DeleteMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing from DeleteMessagesCompleted leaves a handler on
                    // DeleteMessageCompleted in place, even when it is the same delegate.
                    seen = Interlocked.CompareExchange(ref this.DeleteMessagesCompletedHandlers, (DeleteMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SetMessageStateCompletedEventHandler SetMessageStateCompleted {
            // SetMessageStateCompleted and SetMessageStateBatCompleted are independent events with
            // separate fields.
            add {
                SetMessageStateCompletedEventHandler seen = this.SetMessageStateCompletedHandlers;
                SetMessageStateCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.SetMessageStateCompletedHandlers, (SetMessageStateCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SetMessageStateCompletedEventHandler seen = this.SetMessageStateCompletedHandlers;
                SetMessageStateCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.SetMessageStateCompletedHandlers, (SetMessageStateCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SetMessageStateBatCompletedEventHandler SetMessageStateBatCompleted {
            add {
                SetMessageStateBatCompletedEventHandler seen = this.SetMessageStateBatCompletedHandlers;
                SetMessageStateBatCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.SetMessageStateBatCompletedHandlers, (SetMessageStateBatCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SetMessageStateBatCompletedEventHandler seen = this.SetMessageStateBatCompletedHandlers;
                SetMessageStateBatCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing from SetMessageStateBatCompleted does not touch the field behind
                    // SetMessageStateCompleted.
                    seen = Interlocked.CompareExchange(ref this.SetMessageStateBatCompletedHandlers, (SetMessageStateBatCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ClearExpiredMessagesCompletedEventHandler ClearExpiredMessagesCompleted {
            // ClearExpiredMessagesCompleted and ClearExchangeTimeoutCompleted store their handlers
            // in separate fields.
            add {
                ClearExpiredMessagesCompletedEventHandler seen = this.ClearExpiredMessagesCompletedHandlers;
                ClearExpiredMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ClearExpiredMessagesCompletedHandlers, (ClearExpiredMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ClearExpiredMessagesCompletedEventHandler seen = this.ClearExpiredMessagesCompletedHandlers;
                ClearExpiredMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ClearExpiredMessagesCompletedHandlers, (ClearExpiredMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ClearExchangeTimeoutCompletedEventHandler ClearExchangeTimeoutCompleted {
            add {
                ClearExchangeTimeoutCompletedEventHandler seen = this.ClearExchangeTimeoutCompletedHandlers;
                ClearExchangeTimeoutCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ClearExchangeTimeoutCompletedHandlers, (ClearExchangeTimeoutCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ClearExchangeTimeoutCompletedEventHandler seen = this.ClearExchangeTimeoutCompletedHandlers;
                ClearExchangeTimeoutCompletedEventHandler before;
                do {
                    before = seen;
                    // With two removals racing on [A,B], both end up applied: one thread stores
                    // [B], the other's exchange fails, and its retry removes B from [B], leaving
                    // null.
                    seen = Interlocked.CompareExchange(ref this.ClearExchangeTimeoutCompletedHandlers, (ClearExchangeTimeoutCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadTerminalCountCompletedEventHandler ny_UploadLoadTerminalCountCompleted {
            // The five ny_Upload...Completed events each keep their own field, so a handler added
            // to one is in none of the others' lists.
            add {
                ny_UploadLoadTerminalCountCompletedEventHandler seen = this.ny_UploadLoadTerminalCountCompletedHandlers;
                ny_UploadLoadTerminalCountCompletedEventHandler before;
                do {
                    before = seen;
                    // With the field null and a first handler T, Combine returns T, the exchange
                    // against null succeeds, and the field holds T.
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadTerminalCountCompletedHandlers, (ny_UploadLoadTerminalCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadTerminalCountCompletedEventHandler seen = this.ny_UploadLoadTerminalCountCompletedHandlers;
                ny_UploadLoadTerminalCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadTerminalCountCompletedHandlers, (ny_UploadLoadTerminalCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadX86CountCompletedEventHandler ny_UploadLoadX86CountCompleted {
            add {
                ny_UploadLoadX86CountCompletedEventHandler seen = this.ny_UploadLoadX86CountCompletedHandlers;
                ny_UploadLoadX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadX86CountCompletedHandlers, (ny_UploadLoadX86CountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadX86CountCompletedEventHandler seen = this.ny_UploadLoadX86CountCompletedHandlers;
                ny_UploadLoadX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing from ny_UploadLoadX86CountCompleted does not affect
                    // ny_UploadLoadOnlineX86CountCompleted, which has its own field.
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadX86CountCompletedHandlers, (ny_UploadLoadX86CountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadAndroidCountCompletedEventHandler ny_UploadLoadAndroidCountCompleted {
            add {
                ny_UploadLoadAndroidCountCompletedEventHandler seen = this.ny_UploadLoadAndroidCountCompletedHandlers;
                ny_UploadLoadAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    // Each successful pass replaces the whole delegate reference in one atomic
                    // store, so no reader of the field sees a partly built list.
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadAndroidCountCompletedHandlers, (ny_UploadLoadAndroidCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadAndroidCountCompletedEventHandler seen = this.ny_UploadLoadAndroidCountCompletedHandlers;
                ny_UploadLoadAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadAndroidCountCompletedHandlers, (ny_UploadLoadAndroidCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadOnlineX86CountCompletedEventHandler ny_UploadLoadOnlineX86CountCompleted {
            add {
                ny_UploadLoadOnlineX86CountCompletedEventHandler seen = this.ny_UploadLoadOnlineX86CountCompletedHandlers;
                ny_UploadLoadOnlineX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadOnlineX86CountCompletedHandlers, (ny_UploadLoadOnlineX86CountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadOnlineX86CountCompletedEventHandler seen = this.ny_UploadLoadOnlineX86CountCompletedHandlers;
                ny_UploadLoadOnlineX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    // Unsubscribing with a multicast value that matches no contiguous run leaves
                    // the field's reference unchanged after a single exchange.
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadOnlineX86CountCompletedHandlers, (ny_UploadLoadOnlineX86CountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadOnlineAndroidCountCompletedEventHandler ny_UploadLoadOnlineAndroidCountCompleted {
            // Like the others, this add loop touches only
            // ny_UploadLoadOnlineAndroidCountCompletedHandlers and no other event's field.
            add {
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler seen = this.ny_UploadLoadOnlineAndroidCountCompletedHandlers;
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadOnlineAndroidCountCompletedHandlers, (ny_UploadLoadOnlineAndroidCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler seen = this.ny_UploadLoadOnlineAndroidCountCompletedHandlers;
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    // After the loop, the field reflects this removal applied to whatever list was
                    // current when the exchange succeeded, including handlers added concurrently.
                    seen = Interlocked.CompareExchange(ref this.ny_UploadLoadOnlineAndroidCountCompletedHandlers, (ny_UploadLoadOnlineAndroidCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
    }
}
