/*
 * Groups the exchange, queue, routing key and exchange type that together describe one RabbitMQ
 * channel binding.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ChannelSetting
    {
        /// <summary>
        /// Routing key that a direct exchange matches exactly; all four strings default to empty
        /// rather than null.
        /// </summary>
        public string Route { get; set; } = string.Empty;
        /// <summary>
        /// 交换机，生产者是基于交换机将消息发送到每个队列，然后消费者是从对应的队列消费消息
        /// </summary>
        public string Exchange { get; set; } = string.Empty;
        /// <summary>
        /// 消息队列
        /// </summary>         
        public string Queue { get; set; } = string.Empty;
        /// <summary>
        /// 交换机类型，表示当前交换机是什么类型，有Direct和Topic
        /// Direct：直接交换机，只能根据路由Key去匹配队列是否可以使用
        /// Topic：主题交换机，可以根据路由模糊匹配，*表示多个单词，#表示一个单词，例如：  {key}.#或{key}.*
        /// </summary>
        public string Type { get; set; } = string.Empty;
    }
}
