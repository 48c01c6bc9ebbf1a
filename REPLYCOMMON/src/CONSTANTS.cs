/*
 * Defines the wire format of a fixed-width ASCII packet protocol: sender codes, packet IDs,
 * receive filters, buffer and timeout limits, field widths and byte offsets. It also holds structs
 * for each packet's fields and the enums of a connection state machine. Every packet starts with
 * an 8-byte header ('@', a 5-digit length, a sender code, a packet ID) and ends with a 6-byte
 * footer (2-byte sequence number, 2-byte checksum, CR LF), and every offset below counts from the
 * '@'. The structs only allocate and copy fields; most leave header or footer at default values,
 * so callers must fill those before building a packet.
 */
using System;
using System.Collections.Generic;

namespace REPLYCOMMON
{
    /// <summary>
    /// All members are constants or nested types, so nothing here needs an instance, and being
    /// internal they are visible only inside this assembly.
    /// </summary>
    internal class Constants
    {
        //送信元コード一覧
        public const char FROM_RECEIVER = 'R';//レシーバー
        public const char FROM_MAIN_PC = 'M';           //メインPC
        public const char FROM_SUB_PC = 'S';           //サブPC


        /// <summary>
        /// These are int sender kinds, kept apart from the char sender codes above that go into the
        /// packet header.
        /// </summary>
        public const int FROM_SERVER = 0;
        public const int FROM_CLIENT = 1;

        //電文ヘッダコント
        public const char PACKET_START_CODE = '@';
        /// <summary>
        /// The uint's low byte is 0x0D and its high byte 0x0A; PacketFooter writes the same pair as
        /// CR (0x0D) then LF (0x0A).
        /// </summary>
        public const uint PACKET_DELIMITTER = 0x0A0D;

        //電文ID一覧
        public const char PACKET_CONNECT_CHECK = '1';      //接続確認
        /// <summary>
        /// Several IDs share a value: connect check and confirm are both '1', the two room-status
        /// IDs '2', sync request and no-sync reply '3'. A packet is told apart by the sender code
        /// in front of the ID, as the filters below show.
        /// </summary>
        public const char PACKET_CONNECT_CONFIRM = '1';   //接続確認回応
        public const char PACKET_ROOM_STAT_RM = '2';           //部屋呼出情報
        public const char PACKET_ROOM_STAT_MS = '2';          //部屋呼出情報
        public const char PACKET_REQUEST_SYNC = '3';          //同期要求
        public const char PACKET_NO_NEED_SYNC = '3';         //要同期要否応答
        public const char PACKET_SYNC_DATA = '4';                 //更新データ


        /// <summary>
        /// Each filter is the first 8 bytes of a packet: '@', the 5-digit length, sender code and
        /// ID. The length counts the whole packet, so a connect check with no body is 00014 = 8
        /// header + 6 footer bytes, and a sync request is 00058, the same as
        /// PacketRequestUpdate_Length.
        /// </summary>
        public const string PACKET_FILTER_CONNECT_CHECK = "@00014M1";         //受信フィルター：接続確認
        public const string PACKET_FILTER_CONNECT_CONFIRM = "@00014R1";    //受信フィルター：接続確認回応
        public const string PACKET_FILTER_ROOM_STAT_RM = "@00022R2";              //受信フィルター：部屋呼出情報
        public const string PACKET_FILTER_REQUEST_SYNC = "@00058S3";             //受信フィルター：同期要求
        public const string PACKET_FILTER_ROOM_STAT_MS = "@00022M2";             //受信フィルター：部屋呼出情報
        public const string PACKET_FILTER_NO_SYNC_DATA = "@00014M3";             //受信フィルター：要同期要否応答
        /// <summary>
        /// The five length characters are '.', because the update packet's length depends on how
        /// many transmitters it carries; read as a regular expression each '.' matches any one
        /// character.
        /// </summary>
        public const string PACKET_FILTER_SYNC_DATA = "@.....M4";                         //受信フィルター：更新データ(Length部分不定)



        //送信バッファサイズ
        public const int SEND_MAX = 24000;

        // 受信バッファサイズ
        public const int RECV_MAX = 24000;


        //電文格納キューサイズ：4(Queue:Equipmentあたり4種類)x8(ReceiverPC)＝32
        public const int QUEUE_SIZE = 32;


        //確認返答待ちタイムアウト(単位:秒)
        public const int TIMEOUT_CONNECT_CONFIRM = 2;

        //再接続試行待ちタイムアウト(単位:秒)
        public const int TIMEOUT_CONNECT_RETRY = 10;

        //健康チェックタイムアウト(単位:秒)
        public const int TIMEOUT_HEALTH_CHECK = 60;


        //確認返答待ちタイムアウト発生時の送信リトライ回数
        public const int SEND_RETRY_MAX = 3;



        //電文共通
        public const int startCode_Length = 1;
        /// <summary>
        /// Widths of the common header and footer fields; the header sums to 1+5+1+1 = 8 bytes and
        /// the footer to 2+2+2 = 6.
        /// </summary>
        public const int dataLength_Length = 5;
        public const int senderCode_Length = 1;
        public const int packetID_Length = 1;
        public const int sequenceNo_Length = 2;
        public const int checkSum_Length = 2;
        public const int delimitter_Length = 2;


        //部屋呼出情報
        public const int RoomStat_Command_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length);    //8
        /// <summary>
        /// Room-status offsets build on the 8-byte header: the command sits at 8 and the other
        /// fields at fixed distances after it.
        /// </summary>
        public const int RoomStat_TransmitterNo_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length + 1);  //9
        public const int RoomStat_Channel_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length + 3);        //11
        public const int RoomStat_BatteryStatus_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length + 7);        //15


        //更新データ
        public const int PacketUpdateData_listVersion_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length);                            //  8
        /// <summary>
        /// The transmitter count follows the 14-byte list version: 8 + 14 = 22.
        /// </summary>
        public const int PacketUpdateData_transmitterCount_Index = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length + 14);                    //22
        /// <summary>
        /// The first transmitter record starts after the 3-character count: 22 + 3 = 25.
        /// </summary>
        public const int PacketUpdateData_transmitterInfo_HearderIndex = (startCode_Length + dataLength_Length + senderCode_Length + packetID_Length + 14 + 3);            //25


        /// <summary>
        /// Widths of the fields inside one transmitter record, in the order they appear.
        /// </summary>
        public const int address_size = 3;
        public const int location_size = 20;
        public const int upperText_size = 10;
        public const int upperColor_size = 1;
        public const int lowerText_size = 10;
        public const int lowerColor_size = 1;
        public const int status_size = 1;
        public const int batteryStatus_size = 1;


        /// <summary>
        /// Offsets inside one transmitter record, each the sum of the widths before it: address 0,
        /// location 3, upper text 23, upper color 33, lower text 34, lower color 44, status 45,
        /// battery 46.
        /// </summary>
        public const int TransmitterInfo_address_Index = 0;
        public const int TransmitterInfo_location_Index = (address_size);
        public const int TransmitterInfo_upperText_Index = (address_size + location_size);
        public const int TransmitterInfo_upperColor_Index = (address_size + location_size + upperText_size);
        public const int TransmitterInfo_lowerText_Index = (address_size + location_size + upperText_size + upperColor_size);
        public const int TransmitterInfo_lowerColor_Index = (address_size + location_size + upperText_size + upperColor_size + lowerText_size);
        public const int TransmitterInfo_status_Index = (address_size + location_size + upperText_size + upperColor_size + lowerText_size + lowerColor_size);
        public const int TransmitterInfo_batteryStatus_Index = (address_size + location_size + upperText_size + upperColor_size + lowerText_size + lowerColor_size + status_size);
        /// <summary>
        /// Total record width: 3+20+10+1+10+1+1+1 = 47 bytes.
        /// </summary>
        public const int TransmitterInfo_Length = (address_size + location_size + upperText_size + upperColor_size + lowerText_size + lowerColor_size + status_size + batteryStatus_size);

        public const int TransmitterInfo_address_Max = 250;

        public const int RoomStatchannel_Max = 20;
        public const int RoomStatchannel_No11 = 11;
        public const int RoomStatchannel_address_Max = 500;


        //要更新要否照会要求
        public const string strPacketRequestUpdate_Length = "00058";
        /// <summary>
        /// Body widths of the sync request: a 14-byte list version and a 30-byte PC name.
        /// </summary>
        public const int listVersion_Length = 14;
        public const int pcName_Length = 30;

        /// <summary>
        /// Absolute offsets in the sync request: header 0 to 7, list version 8 to 21, PC name 22 to
        /// 51, sequence 52, checksum 54, CR LF 56, for 58 bytes in all, the same figure as the
        /// length text "00058".
        /// </summary>
        public const int PacketRequestUpdate_startCode_Index = 0;
        public const int PacketRequestUpdate_dataLength_Index = 1;
        public const int PacketRequestUpdate_senderCode_Index = 6;
        public const int PacketRequestUpdate_packetID_Index = 7;
        public const int PacketRequestUpdate_listVersion_Index = 8;
        public const int PacketRequestUpdate_pcName_Index = 22;
        public const int PacketRequestUpdate_sequenceNo_Index = 52;
        public const int PacketRequestUpdate_checkSum_Index = 54;
        public const int PacketRequestUpdate_delimitter_Index = 56;
        public const int PacketRequestUpdate_Length = 58;


        //自動呼び出しに関するの構造体置き場所
        public struct PacketHeader
        {
            public byte startCode;
            public byte[] dataLength;
            public byte senderCode;
            public byte packetID;

            /// <summary>
            /// Allocates its own 5-byte length array and copies exactly 5 bytes into it, so later
            /// changes to the caller's array do not reach the header; a source shorter than 5 bytes
            /// makes Buffer.BlockCopy throw ArgumentException. The start code is always '@'.
            /// </summary>
            public PacketHeader(byte[] dataLength, byte senderCode, byte packetID)
            {
                this.dataLength = new byte[dataLength_Length];

                this.startCode = (byte)PACKET_START_CODE;
                System.Buffer.BlockCopy(dataLength, 0, this.dataLength, 0, dataLength_Length);
                this.senderCode = senderCode;
                this.packetID = packetID;
            }
        }


        public struct PacketFooter
        {
            public byte[] sequenceNo;
            public byte[] checkSum;
            public byte[] delimitter;

            /// <summary>
            /// Copies the first 2 bytes of the sequence number; the checksum is always the text
            /// "00" and the delimiter CR LF. A footer made with new PacketFooter() instead has all
            /// three arrays null.
            /// </summary>
            public PacketFooter(byte[] sequenceNo)
            {
                this.sequenceNo = new byte[sequenceNo_Length];
                this.checkSum = new byte[checkSum_Length];
                this.delimitter = new byte[delimitter_Length];

                System.Buffer.BlockCopy(sequenceNo, 0, this.sequenceNo, 0, sequenceNo_Length);
                this.checkSum[0] = (byte)'0';
                this.checkSum[1] = (byte)'0';
                this.delimitter[0] = 0x0D;
                this.delimitter[1] = 0x0A;
            }
        }

        public struct TransmitterInfo
        {
            public byte[] address;
            public byte[] location;
            public byte[] upperText;
            public byte upperColor;
            public byte[] lowerText;
            public byte lowerColor;
            public byte status;
            public byte batteryStatus;
            /// <summary>
            /// Must be called on each instance before use: a TransmitterInfo that is an array
            /// element or made with new has null arrays and zero bytes. Afterwards the single-byte
            /// fields are spaces and the text arrays zeros.
            /// </summary>
            public void TransmitterInfo_init()
            {
                this.address = new byte[4];
                this.location = new byte[location_size];
                this.upperText = new byte[upperText_size];
                this.upperColor = (byte)' ';
                this.lowerText = new byte[lowerText_size];
                this.upperColor = (byte)' ';
                this.lowerColor = (byte)' ';
                this.status = (byte)' ';
                this.batteryStatus = (byte)' ';
                this.batteryStatus = (byte)' ';
            }
        }


        public struct PacketRoomStat
        {                                      //呼出情報データ構造体
            public PacketHeader header;
            public byte command;                       //コマンド区分
            public byte[] transmitterNo;              //送信器No
            public byte[] channel;                        //チャンネルNo
            public byte reserve1;                  //予備1
            public byte reserve2;                 //予備2
            public byte batteryStatus;            //送信器電池状態
            public PacketFooter footer;
            /// <summary>
            /// This is a method, not a constructor, and has to be called to allocate transmitterNo
            /// and channel (3 bytes each). It resets header and footer to defaults whose arrays are
            /// null, so those must be assigned afterwards.
            /// </summary>
            public void PacketRoomStater()
            {
                this.header = new PacketHeader();
                this.command = (byte)'0';
                this.transmitterNo = new byte[3];
                this.channel = new byte[3];
                this.reserve1 = (byte)' ';
                this.reserve2 = (byte)' ';
                this.batteryStatus = (byte)' ';
                this.footer = new PacketFooter();
            }
        }

        public struct PacketRequestUpdate
        {
            public PacketHeader header;
            public byte[] listVersion;
            public byte[] pcName;
            public PacketFooter footer;

            /// <summary>
            /// Copies exactly 14 bytes of list version and 30 of PC name, so both sources must be
            /// at least that long or Buffer.BlockCopy throws; header and footer keep default values
            /// with null arrays and are left for the caller to set.
            /// </summary>
            public PacketRequestUpdate(byte[] listVersion, byte[] pcName)
            {
                this.header = new PacketHeader();
                this.listVersion = new byte[Constants.listVersion_Length];
                this.pcName = new byte[Constants.pcName_Length];

                System.Buffer.BlockCopy(listVersion, 0, this.listVersion, 0, Constants.listVersion_Length);
                System.Buffer.BlockCopy(pcName, 0, this.pcName, 0, Constants.pcName_Length);
                this.footer = new PacketFooter();
            }
        }

        public struct PacketUpdateData
        {
            public PacketHeader header;
            public byte[] listVersion;
            public byte[] transmitterCount;
            public TransmitterInfo[] transmitterInfo;
            public PacketFooter footer;

            /// <summary>
            /// Sizes the transmitter array from the count, but each element still needs
            /// TransmitterInfo_init; header and footer are defaults with null arrays, and the
            /// 3-byte transmitterCount is all zeros.
            /// </summary>
            public PacketUpdateData(int iTransmitterCount)
            {
                this.header = new PacketHeader();
                this.listVersion = new byte[Constants.listVersion_Length];
                this.transmitterCount = new byte[3];
                this.transmitterInfo = new TransmitterInfo[iTransmitterCount];
                this.footer = new PacketFooter();
            }
        }


        //コネクション確認フローイベントリスト
        public enum matrixEvent
        {
            /// <summary>
            /// No explicit values are given, so members are numbered from 0 in the order listed;
            /// inserting a member shifts every later value.
            /// </summary>
            eventNoEvent,                               //(イベントなし)
            eventInitialize,                                //スタートアップ
            eventReceiveConnectConfirm,         //接続確認回応受診
            eventReceiveRoomStat,                 //部屋呼出情報受診
            eventReceiveRequestSync,             //要更新要否照会要求受診
            eventTimeout,                                 //タイムアウト
            eventReceiveNoSyncData,               //要更新要否照会応答受診（更新内容なし）受診
            eventReceiveSyncData,                     //要更新要否照会応答受診（更新データあり）
            eventQuit,                                      //終了
        };


        //コネクションフェーズリスト
        public enum matrixPhase
        {
            /// <summary>
            /// Numbered from 0 in order like matrixEvent, so phaseWaitForInitialize is the default
            /// (0) value of any matrixPhase variable.
            /// </summary>
            phaseWaitForInitialize,                          //初期化待ちフェーズ
            phaseWaitForConnectConfirm,                    //接続確認回応待ちフェーズ
            phaseWaitForRoomStat,                          //部屋呼出情報待ちフェーズ
            phaseWaitForRetryConnect,                        //再接続待ちフェーズ
            phaseWaitForSyncData,                           //更新データ待ちフェーズ
        };
    }
}
