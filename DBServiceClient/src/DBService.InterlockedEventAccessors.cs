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
            add {
                GetCurrentWeatherListCompletedEventHandler seen = this.bs;
                GetCurrentWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bs, (GetCurrentWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetCurrentWeatherListCompletedEventHandler seen = this.bs;
                GetCurrentWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bs, (GetCurrentWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetCurrentWeatherListByCityIdsCompletedEventHandler GetCurrentWeatherListByCityIdsCompleted {
            add {
                GetCurrentWeatherListByCityIdsCompletedEventHandler seen = this.bt;
                GetCurrentWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bt, (GetCurrentWeatherListByCityIdsCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetCurrentWeatherListByCityIdsCompletedEventHandler seen = this.bt;
                GetCurrentWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bt, (GetCurrentWeatherListByCityIdsCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindCurrentWeatherByCityIdCompletedEventHandler FindCurrentWeatherByCityIdCompleted {
            add {
                FindCurrentWeatherByCityIdCompletedEventHandler seen = this.bu;
                FindCurrentWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bu, (FindCurrentWeatherByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindCurrentWeatherByCityIdCompletedEventHandler seen = this.bu;
                FindCurrentWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bu, (FindCurrentWeatherByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindIssueTimeByCityIdCompletedEventHandler FindIssueTimeByCityIdCompleted {
            add {
                FindIssueTimeByCityIdCompletedEventHandler seen = this.bv;
                FindIssueTimeByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bv, (FindIssueTimeByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindIssueTimeByCityIdCompletedEventHandler seen = this.bv;
                FindIssueTimeByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bv, (FindIssueTimeByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindIssueTimeListByCityIdCompletedEventHandler FindIssueTimeListByCityIdCompleted {
            add {
                FindIssueTimeListByCityIdCompletedEventHandler seen = this.bw;
                FindIssueTimeListByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bw, (FindIssueTimeListByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindIssueTimeListByCityIdCompletedEventHandler seen = this.bw;
                FindIssueTimeListByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bw, (FindIssueTimeListByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SaveWeatherListCompletedEventHandler SaveWeatherListCompleted {
            add {
                SaveWeatherListCompletedEventHandler seen = this.bx;
                SaveWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bx, (SaveWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SaveWeatherListCompletedEventHandler seen = this.bx;
                SaveWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bx, (SaveWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetWeatherListCompletedEventHandler GetWeatherListCompleted {
            add {
                GetWeatherListCompletedEventHandler seen = this.bz;
                GetWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bz, (GetWeatherListCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetWeatherListCompletedEventHandler seen = this.bz;
                GetWeatherListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.bz, (GetWeatherListCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event GetWeatherListByCityIdsCompletedEventHandler GetWeatherListByCityIdsCompleted {
            add {
                GetWeatherListByCityIdsCompletedEventHandler seen = this.ca;
                GetWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ca, (GetWeatherListByCityIdsCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                GetWeatherListByCityIdsCompletedEventHandler seen = this.ca;
                GetWeatherListByCityIdsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ca, (GetWeatherListByCityIdsCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event FindWeatherByCityIdCompletedEventHandler FindWeatherByCityIdCompleted {
            add {
                FindWeatherByCityIdCompletedEventHandler seen = this.cb;
                FindWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cb, (FindWeatherByCityIdCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                FindWeatherByCityIdCompletedEventHandler seen = this.cb;
                FindWeatherByCityIdCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cb, (FindWeatherByCityIdCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageCompletedEventHandler StoreMessageCompleted {
            add {
                StoreMessageCompletedEventHandler seen = this.cc;
                StoreMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cc, (StoreMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageCompletedEventHandler seen = this.cc;
                StoreMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cc, (StoreMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageWithCTCheckCompletedEventHandler StoreMessageWithCTCheckCompleted {
            add {
                StoreMessageWithCTCheckCompletedEventHandler seen = this.cd;
                StoreMessageWithCTCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cd, (StoreMessageWithCTCheckCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageWithCTCheckCompletedEventHandler seen = this.cd;
                StoreMessageWithCTCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cd, (StoreMessageWithCTCheckCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event StoreMessageWithCCheckCompletedEventHandler StoreMessageWithCCheckCompleted {
            add {
                StoreMessageWithCCheckCompletedEventHandler seen = this.ce;
                StoreMessageWithCCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ce, (StoreMessageWithCCheckCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                StoreMessageWithCCheckCompletedEventHandler seen = this.ce;
                StoreMessageWithCCheckCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ce, (StoreMessageWithCCheckCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event PopMessagesCompletedEventHandler PopMessagesCompleted {
            add {
                PopMessagesCompletedEventHandler seen = this.cf;
                PopMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cf, (PopMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                PopMessagesCompletedEventHandler seen = this.cf;
                PopMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cf, (PopMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event PopCategoryMessagesCompletedEventHandler PopCategoryMessagesCompleted {
            add {
                PopCategoryMessagesCompletedEventHandler seen = this.cg;
                PopCategoryMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cg, (PopCategoryMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                PopCategoryMessagesCompletedEventHandler seen = this.cg;
                PopCategoryMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cg, (PopCategoryMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DeleteMessageCompletedEventHandler DeleteMessageCompleted {
            add {
                DeleteMessageCompletedEventHandler seen = this.ch;
                DeleteMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ch, (DeleteMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DeleteMessageCompletedEventHandler seen = this.ch;
                DeleteMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ch, (DeleteMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DelayMessageCompletedEventHandler DelayMessageCompleted {
            add {
                DelayMessageCompletedEventHandler seen = this.ci;
                DelayMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ci, (DelayMessageCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DelayMessageCompletedEventHandler seen = this.ci;
                DelayMessageCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ci, (DelayMessageCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event DeleteMessagesCompletedEventHandler DeleteMessagesCompleted {
            add {
                DeleteMessagesCompletedEventHandler seen = this.cj;
                DeleteMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cj, (DeleteMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                DeleteMessagesCompletedEventHandler seen = this.cj;
                DeleteMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cj, (DeleteMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SetMessageStateCompletedEventHandler SetMessageStateCompleted {
            add {
                SetMessageStateCompletedEventHandler seen = this.ck;
                SetMessageStateCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ck, (SetMessageStateCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SetMessageStateCompletedEventHandler seen = this.ck;
                SetMessageStateCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.ck, (SetMessageStateCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event SetMessageStateBatCompletedEventHandler SetMessageStateBatCompleted {
            add {
                SetMessageStateBatCompletedEventHandler seen = this.cl;
                SetMessageStateBatCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cl, (SetMessageStateBatCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                SetMessageStateBatCompletedEventHandler seen = this.cl;
                SetMessageStateBatCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cl, (SetMessageStateBatCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ClearExpiredMessagesCompletedEventHandler ClearExpiredMessagesCompleted {
            add {
                ClearExpiredMessagesCompletedEventHandler seen = this.cm;
                ClearExpiredMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cm, (ClearExpiredMessagesCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ClearExpiredMessagesCompletedEventHandler seen = this.cm;
                ClearExpiredMessagesCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cm, (ClearExpiredMessagesCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ClearExchangeTimeoutCompletedEventHandler ClearExchangeTimeoutCompleted {
            add {
                ClearExchangeTimeoutCompletedEventHandler seen = this.cn;
                ClearExchangeTimeoutCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cn, (ClearExchangeTimeoutCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ClearExchangeTimeoutCompletedEventHandler seen = this.cn;
                ClearExchangeTimeoutCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cn, (ClearExchangeTimeoutCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadTerminalCountCompletedEventHandler ny_UploadLoadTerminalCountCompleted {
            add {
                ny_UploadLoadTerminalCountCompletedEventHandler seen = this.co;
                ny_UploadLoadTerminalCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.co, (ny_UploadLoadTerminalCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadTerminalCountCompletedEventHandler seen = this.co;
                ny_UploadLoadTerminalCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.co, (ny_UploadLoadTerminalCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadX86CountCompletedEventHandler ny_UploadLoadX86CountCompleted {
            add {
                ny_UploadLoadX86CountCompletedEventHandler seen = this.cp;
                ny_UploadLoadX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cp, (ny_UploadLoadX86CountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadX86CountCompletedEventHandler seen = this.cp;
                ny_UploadLoadX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cp, (ny_UploadLoadX86CountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadAndroidCountCompletedEventHandler ny_UploadLoadAndroidCountCompleted {
            add {
                ny_UploadLoadAndroidCountCompletedEventHandler seen = this.cq;
                ny_UploadLoadAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cq, (ny_UploadLoadAndroidCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadAndroidCountCompletedEventHandler seen = this.cq;
                ny_UploadLoadAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cq, (ny_UploadLoadAndroidCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadOnlineX86CountCompletedEventHandler ny_UploadLoadOnlineX86CountCompleted {
            add {
                ny_UploadLoadOnlineX86CountCompletedEventHandler seen = this.cr;
                ny_UploadLoadOnlineX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cr, (ny_UploadLoadOnlineX86CountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadOnlineX86CountCompletedEventHandler seen = this.cr;
                ny_UploadLoadOnlineX86CountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cr, (ny_UploadLoadOnlineX86CountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadOnlineAndroidCountCompletedEventHandler ny_UploadLoadOnlineAndroidCountCompleted {
            add {
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler seen = this.cs;
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cs, (ny_UploadLoadOnlineAndroidCountCompletedEventHandler)Delegate.Combine(before, value), before);
                } while ((object)seen != (object)before);
            }
            remove {
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler seen = this.cs;
                ny_UploadLoadOnlineAndroidCountCompletedEventHandler before;
                do {
                    before = seen;
                    seen = Interlocked.CompareExchange(ref this.cs, (ny_UploadLoadOnlineAndroidCountCompletedEventHandler)Delegate.Remove(before, value), before);
                } while ((object)seen != (object)before);
            }
        }
    }
}
